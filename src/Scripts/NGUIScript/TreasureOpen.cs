/*
 * Shows the rewards of one opened chest, one card at a time. Init builds weighted lists from the
 * GameDB chest configs that are shared or match the player's role. It then draws type + 2 rewards
 * by cumulative weight, adds each to the bag at once and queues the results. Each tap on
 * TreasureOpenBtn replaces the card with the next queued reward. Once the queue is empty, the
 * panel destroys itself and runs the callback given to Init.
 */
using UnityEngine;
using System.Collections;
using System;
using Spine.Unity;
using System.Collections.Generic;

public class TreasureOpen : ButtonInterface {

    public SkeletonAnimation Anim;

    public Transform Items;

    public UIGrid ItemGrid;

    public UILabel TitleLabel;

    private TreasureInfo info;

    /// <summary>
    /// Rewards already added to the bag and waiting to be shown; ShowItems dequeues one per card.
    /// </summary>
    private Queue<ItemInfo> items;

    private GameObject currentItem;

    private Action callBack;

    /// <summary>
    /// Both name arrays are indexed by chest type 1 to 3; entry 0 is blank.
    /// </summary>
    private string[] titles = { "", "白银宝箱", "黄金宝箱", "神奇宝箱" };

    private string[] animNames = { "", "baiyin", "huang", "big" };

    /// <summary>
    /// Index type - 1 holds the configs with a nonzero weight in column CompId{type}; totalWeight
    /// holds the matching sums.
    /// </summary>
    private List<ChestConfig>[] chestList;
    private int[] totalWeight;

    public void Init(TreasureInfo inf, Action ac) {

        callBack = ac;
        info = inf;
        TitleLabel.SetText(titles[inf.GetType()]);
        SkeletonAnimationController.SetEnd(Anim, AnimationEnd, 0, animNames[inf.GetType()]+"2");
        // The weight lists must exist before CreateItem draws, so InitBoxWeigth runs first.
        InitBoxWeigth();
        CreateItem(inf.GetType());
        ShowItems();
    }

    private void CreateItem(int type) {
        items = new Queue<ItemInfo>();

        // Type 1 draws 3 rewards, type 2 draws 4 and type 3 draws 5.
        int itemNum = type + 2;

        for (int i = 0; i < itemNum; i++) {
            ItemInfo item = DrawOne(type);
            items.Enqueue(item);
        }
    }

    private void InitBoxWeigth() {

        // Columns 0 to 2 are filled below, so MAX_CHESTBOX must be at least 3.
        chestList = new List<ChestConfig>[(int)GameConfig.MAX_CHESTBOX];
        for (int i = 0; i < chestList.Length; i++) {
            chestList[i] = new List<ChestConfig>();
        }
        totalWeight = new int[(int)GameConfig.MAX_CHESTBOX];

        int roleId = Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRoleId();
        int roleThree = Singleton<PlayerData>.Instance.GetRoleIdForJson(roleId);

        // A man value of 0 marks a config for every role; otherwise man must equal the role id
        // mapped by GetRoleIdForJson.
        for (int i = 0; i < GameDB.GetChestConfigs().Count; i++) {
            //z = 0,表示通用   z = roleThree  表示经过role信息转化过得数据和选择甲胄的编号一直的时候会 计算到总数据当中去
            if (GameDB.GetChestConfigs()[i].man == 0 || GameDB.GetChestConfigs()[i].man == roleThree) {
                // Each nonzero column adds its weight to that column's running total and stores
                // the new total in tempWeight; weights 5, 3, 2 give 5, 8, 10. tempWeight is one
                // shared field, so a config with several nonzero columns keeps the last one's
                // value.
                if (GameDB.GetChestConfigs()[i].CompId1 != 0) {
                    totalWeight[0] += GameDB.GetChestConfigs()[i].CompId1;
                    GameDB.GetChestConfigs()[i].tempWeight = totalWeight[0];
                    chestList[0].Add(GameDB.GetChestConfigs()[i]);
                }

                if (GameDB.GetChestConfigs()[i].CompId2 != 0) {
                    totalWeight[1] += GameDB.GetChestConfigs()[i].CompId2;
                    GameDB.GetChestConfigs()[i].tempWeight = totalWeight[1];
                    chestList[1].Add(GameDB.GetChestConfigs()[i]);
                }

                if (GameDB.GetChestConfigs()[i].CompId3 != 0) {
                    totalWeight[2] += GameDB.GetChestConfigs()[i].CompId3;
                    GameDB.GetChestConfigs()[i].tempWeight = totalWeight[2];
                    chestList[2].Add(GameDB.GetChestConfigs()[i]);
                }
            }
        }
    }

    private ItemInfo DrawOne(int type) {
        // Integer Random.Range excludes the upper bound, so the roll is 0 to total - 1. With
        // weights 5, 3, 2, a roll of 6 passes cum 5 and stops at cum 8, choosing index 1.
        int randomIndex = UnityEngine.Random.Range(0, totalWeight[type - 1]);
        List<ChestConfig> temp = chestList[type - 1];
        int index = -1;
        int cum = 0;
        for (int i = 0; i < temp.Count; i++) {
            cum += BoxWeight(temp[i], type);
            if (randomIndex < cum) {
                index = i;
                break;
            }
        }

        // Fallback if the walk finds nothing: take the entry before the first whose stored
        // tempWeight exceeds the roll, clamped to 0.
        if (index == -1) {
            for (int i = 0; i < temp.Count; i++) {
                int tw = temp[i].tempWeight;
                if (tw > randomIndex) {
                    index = i - 1;
                    break;
                }
            }
            if (index < 0)
                index = 0;
        }

        int itemId = 0;
        int num = 0;
        itemId = temp[index]._id;
        switch (type) {
            case 1:
                // The roll gives 0 to Param1 inclusive, then is raised to at least 1. With Param1
                // = 3, rolls 0 and 1 both give 1, so 1 is twice as likely as 2 or 3.
                num = UnityEngine.Random.Range(0, temp[index].Param1 + 1);
                break;
            case 2:
                num = UnityEngine.Random.Range(0, temp[index].Param1 + 1);
                break;
            case 3:
                num = UnityEngine.Random.Range(0, temp[index].Param1 + 1);
                break;
        }

        if (num < 1) {
            num = 1;
        }

        ItemInfo n = new ItemInfo(itemId, 1, num, temp[index].Rare);
        // The reward enters the bag at draw time, and the ItemInfo returned by AddItem is what
        // gets shown.
        n = Singleton<PlayerData>.Instance.GetBag().AddItem(n, true);
        return n;

    }

    private int BoxWeight(ChestConfig c, int type) {
        if (type == 1) return c.CompId1;
        if (type == 2) return c.CompId2;
        return c.CompId3;
    }

    private void AnimationEnd(Spine.AnimationState state, int trackIndex) {
        Anim.gameObject.SetActive(false);
    }

    private void ShowItems() {
        // The previous card is removed before the next is created; Init calls this once for the
        // first reward.
        Destroy(currentItem);
        currentItem = PrefabManager.instance.CreateObject("TreasureEquipItem", Items);
        ItemInfo info = items.Dequeue();
        currentItem.GetComponent<TreasureEquipItem>().Init(info);
    }

    public override void procTouchUp(GameObject n) {

        if (n.name == "TreasureOpenBtn") {

            // Unity's Destroy takes effect at the end of the frame, so callBack still runs after
            // it.
            if (items.Count == 0) {
                Destroy(gameObject);
                callBack();
            } else {
                ShowItems();
            }
        }

    }

}
