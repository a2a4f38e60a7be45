using UnityEngine;

public class Task
{
	/// <summary>
	/// 任务条件类型（TaskConfig.TypeName）
	/// </summary>
	public class ConditionType
	{
		public const int FightPoint = 3;//战魂
		public const int Exercess = 5;//秘籍
	}
}
