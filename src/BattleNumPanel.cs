/*
 * Pops up an animated power number when the value changes. SetNum starts a run: it scales the
 * number in from 1.5 and fades it in, then tweens the digits from the current value to the new
 * one. EndBack ends the run and schedules a 1 s delay, after which HideObject shrinks and fades
 * the number out and HideObject2 deactivates it 0.25 s later.
 */
using UnityEngine;

public class BattleNumPanel : MonoBehaviour {

    public TweenScale TS;
    public TweenAlpha TA;
    public TweenNums TN;
    public GameObject NumObject;

    public BattlePowerNum PowerNum; //屏幕上显示的附近数字

    private int crtNum;

    /// <summary>
    /// 是否正在跳动
    /// </summary>
    private bool isStart = false;   

    public void Init(int num)
    {
        this.PowerNum.Init(num);
        TN.from = num;
        TN.to = num;
    }

    /// <summary>
    /// An unchanged value hides the popup straight away and starts no tween.
    /// </summary>
    public void SetNum(int num)
    {
        if (PowerNum.GetCrtNum() == num)
        {
            NumObject.SetActive(false);
            return;
        }
        // A new value during the hide delay cancels the pending hide, so the popup stays up.
        CancelInvoke("HideObject");
        // The pop-in runs only at the start of a run. Later values only retarget the number tween.
        if (!isStart)
        {
            isStart = true;
            NumObject.SetActive(!(PowerNum.GetCrtNum() == num));
            TS.from = new Vector3(1.5f, 1.5f);
            TS.to = Vector3.one;
            TS.ResetToBeginning();
            TS.PlayForward();

            TA.from = 0;
            TA.to = 1;
            TA.ResetToBeginning();
            TA.PlayForward();
        }

        TN.from = PowerNum.GetCrtNum();
        TN.to = num;
        // The 0.25 s delay lets the pop-in begin before the digits count.
        TN.delay = 0.25f;
        TN.ResetToBeginning();
        TN.PlayForward();
    }

    public void EndBack()
    {
        if (isStart)
        {
            isStart = false;
            this.Invoke("HideObject", 1f);
        }
    }

    void HideObject()
    {
        TS.from = Vector3.one;
        TS.to = Vector3.zero;
        TS.ResetToBeginning();
        TS.PlayForward();

        TA.from = 1;
        TA.to = 0;
        TA.ResetToBeginning();
        TA.PlayForward();


        this.Invoke("HideObject2", 0.25f);
    }

    void HideObject2()
    {
        NumObject.SetActive(false);
    }

}
