// Stands in for the Spine runtime's AnimationState, TrackEntry and Event (namespace Spine).
// The animation data is art that is not here, so every animation lasts DefaultDuration seconds of track time.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class EventData
    {
        public string Name { get; }
        public EventData(string name) { Name = name; }
    }

    public class Event
    {
        public EventData Data { get; }
        public Event(EventData data) { Data = data; }
    }

    public class TrackEntry
    {
        public const float DefaultDuration = 1f;
        public string Animation { get; internal set; }
        public bool Loop;
        public float TimeScale = 1f;
        public float MixDuration;
        public float TrackTime;
        public float AnimationEnd = DefaultDuration;

        // As in Spine: true once the track time has reached the end of the animation (the first pass for a loop).
        public bool IsComplete => TrackTime >= AnimationEnd;
    }

    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        public event TrackEntryEventDelegate Event;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { Animation = animationName, Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            tracks.TryGetValue(trackIndex, out var entry);
            return entry;
        }

        public void Update(float delta)
        {
            foreach (var entry in tracks.Values)
                entry.TrackTime += delta * entry.TimeScale;
        }

        // The art's keyed events are not here: the host's part raises them by name on the current entry.
        public void RaiseEvent(string eventName)
        {
            Event?.Invoke(GetCurrent(0), new Event(new EventData(eventName)));
        }
    }
}
