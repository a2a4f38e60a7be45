/*
 * Action that calls ChooseBorderWanderPos on the bound controller and always succeeds; the shared
 * variable must hold a controller.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyActions")]
[TaskDescription("计算靠近地图上下两个边缘的漫游点")]
public class ChooseBorderPosition : Action
{
    [Tooltip("自己ctrl")]
    public SharedControllerBase selfCtrl;

    public override TaskStatus OnUpdate()
    {
        selfCtrl.Value.ChooseBorderWanderPos();
        return TaskStatus.Success;
    }
}
