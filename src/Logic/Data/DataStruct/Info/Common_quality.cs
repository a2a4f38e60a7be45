using UnityEngine;

/// <summary>
/// 品质（EquConfig.Rare）
/// </summary>
public enum Common_quality
{
	PURPLE = 6,//紫
	TURQUOISE = 9,//紫 +3
}
