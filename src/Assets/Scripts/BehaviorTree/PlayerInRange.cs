/*
 * Condition that returns Success on every tick without comparing positions, so a branch guarded by
 * it always proceeds whatever ranage, player or monster hold.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

[TaskCategory("MyConditionals")]
[TaskDescription("判断范围内是否有玩家")]
public class PlayerInRange : Conditional {
    [Tooltip("距离")]
    public float ranage;
    [Tooltip("判断距离的玩家")]
    public SharedGameObject player;
    [Tooltip("自己")]
    public SharedGameObject monster;
    
    public override TaskStatus OnUpdate()
    {
        
        return TaskStatus.Success;
    }
}
