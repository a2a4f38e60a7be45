using UnityEngine;

/// <summary>
/// 任务状态
/// </summary>
public enum TASK_STATUS
{
	FINISH = BaseInfo.ALLOWGET,//完成，可领取
	DONE = BaseInfo.ISGET,//已领取
}
