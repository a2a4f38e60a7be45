/*
 * Starts a Spine animation on a track and subscribes the given callback to that track entry's End
 * event.
 */
using UnityEngine;
using Spine;

/// <summary>
/// 骨骼动画脚本封装
/// </summary>
public class SkeletonAnimationController : MonoBehaviour{

    ////特效,轨迹
    public static void SetEnd(SkeletonAnimation Anim, System.Action<Spine.AnimationState, int> AnimationEnd, int trackIndex = 0, string animation = "animation", bool loop = false)
    {
        // With the defaults, the animation named animation plays once on track 0.
        TrackEntry tFlag = Anim.state.SetAnimation(trackIndex, animation, loop);
        Spine.AnimationState.StartEndDelegate End = new Spine.AnimationState.StartEndDelegate(AnimationEnd);
        tFlag.End += End;
    }
}
