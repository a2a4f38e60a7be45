/*
 * Once per second, while the owning ControllerBase is active and alive, keeps its AuraSpDown
 * object shown and calls ShowSPEffect on each enemy of its group within its Skill1 range. The
 * coroutine starts from Reset, which Start calls, and no pause flag is checked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AuraSpeedDown : MonoBehaviour
{

    private ControllerBase Ctrl = null;

    void Start()
    {
        Reset();
    }

    public void Reset()
    {
        Ctrl = gameObject.GetComponent<ControllerBase>();
        if (Ctrl != null)
        {
            StartCoroutine(SpeedDown());
            Ctrl.AuraSpDown.SetActive(true);
        }
    }

    IEnumerator SpeedDown()
    {
        for (; ; )
        {
            if (Ctrl.gameObject.activeSelf && !Ctrl.isDie)
            {
                if (!Ctrl.AuraSpDown.activeSelf)
                {
                    Ctrl.AuraSpDown.SetActive(true);
                }

                List<ControllerBase> enemyList = Singleton<GameManager>.Instance.GetEnemyList(Ctrl.Group);
                foreach (ControllerBase item in enemyList) 
                {
                    // Enemies are not filtered by isDie here, only by distance.
                    if (Vector2.Distance(item.GetPosition(), Ctrl.GetPosition()) <= Ctrl.AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill1).Range)
                    {
                        item.ShowSPEffect();
                    }
                }
            }

            yield return new WaitForSeconds(1);
        }
    }
}
