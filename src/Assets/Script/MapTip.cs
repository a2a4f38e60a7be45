using System;
using UnityEngine;

// Token: 0x020006F5 RID: 1781
public class MapTip : MonoBehaviour
{
	// Token: 0x06003803 RID: 14339 RVA: 0x001CF2D9 File Offset: 0x001CD6D9
	public void TweenEnd()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
