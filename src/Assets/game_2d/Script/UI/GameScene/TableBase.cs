using UnityEngine;

public class TableBase
{
	/// <summary>
	/// 功能开启（OpenConfig id = GuideIndex + 1）
	/// </summary>
	public class OpenFunction
	{
		public const int FightingSpirit = 8;//斗魂
		public const int Force = 9;//内功
	}
}
