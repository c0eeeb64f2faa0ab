using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends each posted event to the listeners registered for its id. The mission tracker rides on
/// the dispatcher, so every posted event is counted.
/// </summary>
public class EventDispatcher : Singleton<EventDispatcher>
{
    private Dictionary<EventID, Action<object>> mListeners = new Dictionary<EventID, Action<object>>();

    void Awake()
    {
        gameObject.AddComponent<MisionControl>();
    }

    public void RegisterListener(EventID eventID, Action<object> callback)
    {
        Action<object> listeners;
        mListeners.TryGetValue(eventID, out listeners);
        mListeners[eventID] = listeners + callback;
    }

    public void PostEvent(EventID eventID, object param = null)
    {
        Action<object> listeners;
        if (mListeners.TryGetValue(eventID, out listeners) && listeners != null)
        {
            listeners(param);
        }
    }
}
