/*
 * Wait task whose duration is the controller's attack interval, read each time it starts, with
 * random waiting turned off.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


[TaskCategory("MyActions")]
[TaskDescription("设置怪物的基本属性")]
public class WaitAtkInterval : Wait {
    [Tooltip("自己ctrl")]
    public SharedControllerBase SelfCtrl;

    public override void OnStart()
    {
        waitTime.Value = SelfCtrl.Value.GetInterval();
        randomWait.Value = false;
        // Both values are set before base.OnStart so the base wait uses them.
        base.OnStart();
    }
}
