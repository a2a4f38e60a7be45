/*
 * Removes the tip by destroying its own GameObject when TweenEnd is called.
 */
using System;
using UnityEngine;

public class MapTip : MonoBehaviour
{
	public void TweenEnd()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
