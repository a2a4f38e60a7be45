/*
 * Contract for a Spine skeleton: bone-update events, LateUpdate and Skeleton access.
 */
using Spine;
using UnityEngine;

public interface ISkeletonAnimation {
	event UpdateBonesDelegate UpdateLocal;
	event UpdateBonesDelegate UpdateWorld;
	event UpdateBonesDelegate UpdateComplete;

	void LateUpdate();
	Skeleton Skeleton { get; }
}
