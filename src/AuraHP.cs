/*
 * Heals the allies around the owning ControllerBase every two seconds, through a coroutine that
 * Reset starts, and shows the owner's BuffHP object while doing so. Each tick does nothing while
 * the game is paused or the owner is inactive or dead. Otherwise it gives each living teammate
 * within the owner's Skill1 range one percent of that teammate's initial HP, scaled down in PK
 * mode and never less than one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AuraHP : MonoBehaviour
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
            StartCoroutine(AddHP());
            Ctrl.BuffHP.SetActive(true);
        }
    }

    IEnumerator AddHP()
    {
        for (; ; )
        {
            if (!Singleton<GameManager>.Instance.isPause)
            {
                if (Ctrl.gameObject.activeSelf && !Ctrl.isDie)
                {
                    if (!Ctrl.BuffHP.activeSelf)
                    {
                        Ctrl.BuffHP.SetActive(true);
                    }

                    List<ControllerBase> team = Singleton<GameManager>.Instance.GetSelfList(Ctrl.Group);
                    foreach (ControllerBase item in team) 
                    {
                        if (!item.isDie)
                        {
                            if (Vector2.Distance(item.GetPosition(), Ctrl.GetPosition()) <= Ctrl.AttrInfo.GetASkillConfig(ActiveSkillConfig.Skill1).Range)
                            {
                                item.ShowHPEffect();

                                // Example: an ally with 350 initial HP gets (int)3.5 = 3 HP; one
                                // with 80 HP gets 0, which the floor below raises to 1.
                                int value = (int)(item.AttrInfo.GetHPInit() * 0.01f);

                                // In PK mode the amount is divided by GameConfig.VRENA_HP_SCALE
                                // before the floor of one applies.
                                if (Singleton<GameManager>.Instance.GameType == GameManager.EGameType.PK)
                                {
                                    value = (int)(value / (float)GameConfig.VRENA_HP_SCALE);
                                }

                                if (value < 1)
                                {
                                    value = 1;
                                }

                                item.AddHP(value);
                            }
                        }
                    }
                }
            }

            // The two-second wait also runs while paused or while the owner is dead, so those
            // checks repeat every two seconds.
            yield return new WaitForSeconds(2);
        }
    }
}
