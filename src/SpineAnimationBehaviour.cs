using System;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Drives the SkeletonAnimation on this object (or a child): animation on track 0, skin, time
/// scale, sorting order, alpha, and actions run on the animation's named events. Call Init first.
/// </summary>
public class SpineAnimationBehaviour : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    protected bool isInited;
    private Dictionary<string, Action> mEventActions;

    public void Init()
    {
        if (skeletonAnimation == null)
        {
            skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
        }
        if (!isInited)
        {
            mEventActions = new Dictionary<string, Action>();
            skeletonAnimation.AnimationState.Event += OnSpineEvent;
            isInited = true;
        }
    }

    public void setAnim(string animName, bool loop = false, float mixDuration = 0)
    {
        TrackEntry entry = skeletonAnimation.AnimationState.SetAnimation(0, animName, loop);
        entry.MixDuration = mixDuration;
    }

    /// <summary>
    /// toSetupPose = true puts the skeleton in its setup pose so the new skin's attachments show.
    /// </summary>
    public void setSkin(string skinName, bool toSetupPose = true)
    {
        skeletonAnimation.Skeleton.SetSkin(skinName);
        if (toSetupPose)
        {
            skeletonAnimation.Skeleton.SetToSetupPose();
        }
    }

    /// <summary>
    /// Puts the skeleton back to its setup pose; restart = true also starts the current animation
    /// again from its beginning.
    /// </summary>
    public void resetAnimation(bool restart = false)
    {
        skeletonAnimation.Skeleton.SetToSetupPose();
        TrackEntry entry = skeletonAnimation.AnimationState.GetCurrent(0);
        if (restart && entry != null)
        {
            entry.TrackTime = 0;
        }
    }

    /// <summary>
    /// True when nothing plays or a non-looping animation has played to its end. A looping one
    /// never ends.
    /// </summary>
    public bool IsEndOfAnimation()
    {
        TrackEntry entry = skeletonAnimation.AnimationState.GetCurrent(0);
        return entry == null || (!entry.Loop && entry.IsComplete);
    }

    public void setTimeScaleAnimation(float timeScale)
    {
        skeletonAnimation.timeScale = timeScale;
    }

    public void setEventAction(string eventName, Action action)
    {
        mEventActions[eventName] = action;
    }

    public void clearEventAction()
    {
        mEventActions.Clear();
    }

    public void changeSortingOrder(int order)
    {
        skeletonAnimation.GetComponent<MeshRenderer>().sortingOrder = order;
    }

    public void setAlpha(float alpha)
    {
        skeletonAnimation.Skeleton.A = alpha;
    }

    private void OnSpineEvent(TrackEntry trackEntry, Spine.Event e)
    {
        Action action;
        if (mEventActions.TryGetValue(e.Data.Name, out action))
        {
            action();
        }
    }
}
