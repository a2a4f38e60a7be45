// Stand-in for spine-unity's skeleton components (SkeletonRenderer, SkeletonAnimation, SkeletonAnimator), written from the game's callers. Nothing is drawn.
using System;
using Spine;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// Holds a skeleton and an AnimationState that its Update advances by Time.deltaTime * timeScale.
    /// The skeleton data (art) is absent; what the game relies on comes from these fields, set by the layout:
    /// how long an animation lasts, which slot attachments an animation keys, and the setup pose's attachments.
    /// </summary>
    public class SkeletonRenderer : MonoBehaviour
    {
        public float timeScale = 1f;
        public float defaultDuration = 1f;   // seconds an animation lasts unless listed below
        public string[] animationDurations;  // "animation=seconds"
        public string[] attachmentKeys;      // "animation[@from-to]:slot=attachment", shown while that animation plays (from..to of its length)
        public string[] setupAttachments;    // "slot=attachment"

        public event UpdateBonesDelegate UpdateLocal, UpdateWorld, UpdateComplete;

        [NonSerialized] Skeleton mSkeleton;
        [NonSerialized] Spine.AnimationState mState;

        public Skeleton skeleton
        {
            get { if (mSkeleton == null || mSkeleton.owner != this) Reset(); return mSkeleton; }
        }

        public Spine.AnimationState state
        {
            get { if (mState == null || mState.owner != this) Reset(); return mState; }
        }

        /// <summary>Starts again from the setup pose with an empty AnimationState.</summary>
        public virtual void Reset()
        {
            mSkeleton = new Skeleton(this, SetupAttachment);
            mState = new Spine.AnimationState(this, Duration);
        }

        public virtual void Update()
        {
            state.Update(Time.deltaTime * timeScale);
            var sk = skeleton;
            sk.ClearKeys();
            if (attachmentKeys != null)
                foreach (var key in attachmentKeys)
                {
                    string anim, slot, attachment;
                    int colon = key.IndexOf(':');
                    if (colon < 0 || !Split(key.Substring(colon + 1), out slot, out attachment)) continue;
                    anim = key.Substring(0, colon).Trim();
                    float from = 0f, to = 1f;
                    int at = anim.IndexOf('@');
                    if (at >= 0)
                    {
                        var window = anim.Substring(at + 1).Split('-');
                        from = float.Parse(window[0], System.Globalization.CultureInfo.InvariantCulture);
                        to = float.Parse(window[1], System.Globalization.CultureInfo.InvariantCulture);
                        anim = anim.Substring(0, at);
                    }
                    if (IsPlaying(anim, from, to)) sk.FindSlot(slot).keyed = attachment;
                }
            if (UpdateLocal != null) UpdateLocal(this);
            if (UpdateWorld != null) UpdateWorld(this);
            if (UpdateComplete != null) UpdateComplete(this);
        }

        protected virtual bool IsPlaying(string animationName, float from, float to)
        {
            return state.IsPlaying(animationName);
        }

        float Duration(string animationName)
        {
            float seconds;
            string value = Lookup(animationDurations, animationName);
            return value != null && float.TryParse(value, System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out seconds) ? seconds : defaultDuration;
        }

        string SetupAttachment(string slotName)
        {
            return Lookup(setupAttachments, slotName);
        }

        static string Lookup(string[] pairs, string name)
        {
            if (pairs != null)
                foreach (var pair in pairs)
                {
                    string k, v;
                    if (Split(pair, out k, out v) && k == name) return v;
                }
            return null;
        }

        static bool Split(string pair, out string key, out string value)
        {
            int eq = pair == null ? -1 : pair.IndexOf('=');
            key = eq < 0 ? null : pair.Substring(0, eq).Trim();
            value = eq < 0 ? null : pair.Substring(eq + 1).Trim();
            return eq >= 0;
        }
    }
}

/// <summary>A skeleton played through its AnimationState.</summary>
public class SkeletonAnimation : Spine.Unity.SkeletonRenderer
{
}

/// <summary>A skeleton driven by the object's Animator: the Animator's current state is the animation playing.</summary>
public class SkeletonAnimator : Spine.Unity.SkeletonRenderer
{
    [NonSerialized] Animator animator;

    protected override bool IsPlaying(string animationName, float from, float to)
    {
        if (base.IsPlaying(animationName, from, to)) return true;
        if (animator == null) animator = GetComponent<Animator>();
        if (animator == null) return false;
        var info = animator.GetCurrentAnimatorStateInfo(0);
        return info.IsName(animationName) && info.normalizedTime >= from && info.normalizedTime <= to;
    }
}
