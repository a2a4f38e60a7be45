/*
 * Condition that succeeds only when the game is not in PK mode and the game manager's enemy list
 * is empty, so in PK mode it always fails.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("MyConditionals")]
[TaskDescription("判断敌人是否已经全部消灭")]
public class IsNoEnemy : Conditional {

    public override TaskStatus OnUpdate() {
        if (Singleton<GameManager>.Instance.GameType != GameManager.EGameType.PK && Singleton<GameManager>.Instance.EnemyList.Count == 0) {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
