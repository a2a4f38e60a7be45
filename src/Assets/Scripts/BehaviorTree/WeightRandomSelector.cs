/*
 * Composite that picks one child by weighted random choice over weightList, whose entries line up
 * with child indices.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("MyComposites")]
[TaskDescription("A composite task that will choose its child based on the weight random.")]
public class WeightRandomSelector : Composite {

    public float[] weightList;

    private int nextTaskIndex = 0;


    /// <summary>
    /// Rerolls on every start, not only on awake.
    /// </summary>
    public override void OnStart() {
        OnAwake();
    }

    public override void OnAwake() {
        float totalWeight = 0;
        foreach (var item in weightList) {
            totalWeight += item;
        }
        float randomWeight = UnityEngine.Random.Range(0, totalWeight);
        totalWeight = 0;
        for (int i = 0; i < weightList.Length; i++) {
            // Picks the slot holding the roll: weights {1, 3} send 0.5 to child 0 and 2.0 to child
            // 1, and a boundary roll like 1.0 goes to the later child.
            if (randomWeight >= totalWeight && randomWeight <= totalWeight + weightList[i]) {
                nextTaskIndex = i;
            }
            totalWeight += weightList[i];
        }
    }

    public override int CurrentChildIndex() {
        return nextTaskIndex;
    }
}
