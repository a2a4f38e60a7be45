/*
 * Condition that succeeds when obj's position equals the last stored one, using Unity's Vector3
 * equality, which treats nearly equal positions as equal.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

[TaskCategory("MyConditionals")]
[TaskDescription("判断对象是否移动")]
public class NotMove : Conditional {

    [Tooltip("判断的对象")]
    public SharedGameObject obj;
    [Tooltip("上一次的位置")]
    public Vector3 lastPosition;
    
    public override TaskStatus OnUpdate()
    {
        if (obj.Value.transform.position == lastPosition)
        {
            return TaskStatus.Success;
        }
        else {
            // Storing the new position means the next unchanged tick succeeds.
            lastPosition = obj.Value.transform.position;
            return TaskStatus.Failure;
        }
    }
}
