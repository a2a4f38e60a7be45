/*
 * Action that rolls for an idle pause in up to four stages, each with its own chance and duration;
 * a hit sets isIdel and IdelTime and advances IdelCount to the next stage.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyActions")]
[TaskDescription("触发待机行为")]
public class RandomIdel : Action {
    public SharedBool isIdel;
    public SharedFloat IdelTime;
    public SharedInt IdelCount;

    public int chance1;
    public int chance2;
    public int chance3;
    public int chance4;
    public float time1;
    public float time2;
    public float time3;
    public float time4;
    
    public override TaskStatus OnUpdate()
    {
        // IdelCount selects the stage; at 4 or more no branch runs and isIdel keeps its last
        // value.
        if (IdelCount.Value == 0)
        {
            // Integer Random.Range(0, 100) yields 0 to 99, so chance1 is a percentage: 30 hits on
            // rolls 0 to 29, 0 never hits, 100 always does.
            if (Random.Range(0, 100) < chance1)
            {
                isIdel.Value = true;
                IdelTime.Value = time1;
                IdelCount.Value++;
                Debug.Log("idel 1");
            }
            else {
                // A miss clears the flag but keeps IdelCount, so the same stage is rolled again
                // next time.
                isIdel.Value = false;
            }
        }
        else if (IdelCount.Value == 1)
        {
            if (Random.Range(0, 100) < chance2)
            {
                isIdel.Value = true;
                IdelTime.Value = time2;
                IdelCount.Value++;
                Debug.Log("idel 2");
            }
            else {
                isIdel.Value = false;
            }
        }
        else if (IdelCount.Value == 2)
        {
            if (Random.Range(0, 100) < chance3)
            {
                isIdel.Value = true;
                IdelTime.Value = time3;
                IdelCount.Value++;
                Debug.Log("idel 3");
            }
            else {
                isIdel.Value = false;
            }
        }
        else if (IdelCount.Value == 3)
        {
            if (Random.Range(0, 100) < chance4)
            {
                isIdel.Value = true;
                IdelTime.Value = time4;
                IdelCount.Value++;
                Debug.Log("idel 4");
            }
            else {
                isIdel.Value = false;
            }
        }
        // Succeeds whether or not an idle was triggered; the outcome is carried in isIdel.
        return TaskStatus.Success;
    }
}
