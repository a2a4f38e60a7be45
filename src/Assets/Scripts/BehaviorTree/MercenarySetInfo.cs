/*
 * Setup action that stores this agent's game object in mercenary, the first object tagged Player
 * in player, and this agent's ControllerBase in mercenaryCtrl, then succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

[TaskCategory("MyActions")]
[TaskDescription("设置怪物的基本属性")]
public class MercenarySetInfo : Action {
    [Tooltip("玩家")]
    public SharedGameObject player;
    [Tooltip("自己")]
    public SharedGameObject mercenary;
    [Tooltip("玩家ctrl")]
    public SharedControllerBase playerCtrl;
    [Tooltip("自己ctrl")]
    public SharedControllerBase mercenaryCtrl;

    public override TaskStatus OnUpdate()
    {
        mercenary.Value = transform.gameObject;
        // FindWithTag returns null when no active object carries the Player tag.
        player.Value = GameObject.FindWithTag("Player");
        mercenaryCtrl.Value = mercenary.Value.GetComponent<ControllerBase>();
        return TaskStatus.Success;
    }
}
