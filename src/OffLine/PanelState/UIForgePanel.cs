using UnityEngine;
using System;

/// <summary>
/// 装备强化界面：选择身上的装备进行强化
/// </summary>
public class UIForgePanel : ButtonInterface
{
    // 身上的装备（6个部位）
    public EquipmentItem[] EquipItems;

    // 强化界面
    public EquipStrengthen Strengthen;

    private Action backAction;
    private EquipmentItem currentEquip;

    public void Init(Action back)
    {
        backAction = back;
        WorldMapView.InitBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
        Refresh();
        ChooseEquip(EquipItems[0]);
    }

    private void Refresh()
    {
        ItemInfo[] equips = Singleton<PlayerData>.Instance.selfData.GetCurrentEquips();
        for (int i = 0; i < EquipItems.Length; i++)
        {
            EquipItems[i].gameObject.SetActive(equips[i] != null);
            if (equips[i] != null)
            {
                EquipItems[i].Init(equips[i], i);
                EquipItems[i].SetBtn(gameObject);
                EquipItems[i].SetLight(EquipItems[i] == currentEquip);
                EquipItems[i].name = "item";
            }
        }
    }

    private void ChooseEquip(EquipmentItem cur)
    {
        if (currentEquip != null)
        {
            currentEquip.SetLight(false);
        }
        currentEquip = cur;
        currentEquip.SetLight(true);
        Strengthen.Init(currentEquip.GetInfo(), StrengthenCallBack, RefreshPropertyUI);
    }

    private void StrengthenCallBack(ItemInfo info)
    {
        Refresh();
    }

    private void RefreshPropertyUI()
    {
        Singleton<PlayerData>.Instance.selfData.UpdateEquipPro();
        WorldMapView.SetBattlePowerNum(Singleton<PlayerData>.Instance.GetSelfDataBattleNum());
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "item":
                ChooseEquip(n.GetComponent<EquipmentItem>());
                break;
            case "BackBtn":
                if (backAction != null)
                {
                    backAction();
                }
                break;
        }
    }
}
