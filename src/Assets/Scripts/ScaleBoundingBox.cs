/*
 * Copies the scale of the root bone of the Spine skeleton in a parent SkeletonAnimator onto this
 * object at start, with z kept at 1.
 */
using UnityEngine;

public class ScaleBoundingBox : MonoBehaviour
{
    [HideInInspector]
    public SkeletonAnimator sAnimator;
    void Awake()
    {
        sAnimator = GetComponentInParent<SkeletonAnimator>();
    }

    void Start()
    {
        if (sAnimator != null)
        {
            Spine.Bone rootBone = sAnimator.skeleton.FindBone("root");
            transform.localScale = new Vector3(rootBone.scaleX, rootBone.scaleY, 1);
        }
    }
}
