/*
 * Holds the player's inventory as eight lists of ItemInfo, one per item category, and handles
 * lookups, spending and adding items. The constructor fills the lists from a PlayerPackage_R2, and
 * GetItemInList maps an ItemType to the list that stores it. AddItem is the main entry for new
 * items: it remaps equipment ids to the current role, may turn a duplicate equip, exercise or
 * mercenary into a stack of chips, merges the result into its list, and then reports and saves
 * through the BatNet singleton. Spending methods decrement a stack, drop it from its list when it
 * reaches zero or below, and then report and save.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemBag
{
    /// <summary>
    /// GetItemInList returns these lists by reference, so adding to the list it returns changes the
    /// bag itself.
    /// </summary>
    public List<ItemInfo> gameMoneyList;
    public List<ItemInfo> exreciseChipList;
    public List<ItemInfo> exreciseList;
    public List<ItemInfo> mercanarList;
    public List<ItemInfo> mercanarChipList;
    public List<ItemInfo> equipList;
    public List<ItemInfo> equipChipList;
    /// <summary>
    /// Besides its own items, this list is where GetItemInList sends any ItemType it does not name.
    /// </summary>
    public List<ItemInfo> equipAdvanceList;

    /// <summary>
    /// Wraps every entry of each package collection in a new ItemInfo. Only equipment and equipment
    /// chips pass through ChangeEquip, using the package's own role id rather than the PlayerData
    /// role that AddItem uses.
    /// </summary>
    public ItemBag(PlayerPackage_R2 pd)
    {
        mercanarChipList = new List<ItemInfo>();
        for(int i = 0; i < pd.mercanarChipItems.Count; i ++)
        {
            ItemInfo inf = new ItemInfo(pd.mercanarChipItems[i]);
            mercanarChipList.Add(inf);
        }

        equipAdvanceList = new List<ItemInfo>();
        for(int i = 0; i < pd.equipAdvanceItems.Count; i ++)
        {
            ItemInfo inf = new ItemInfo(pd.equipAdvanceItems[i]);
            equipAdvanceList.Add(inf);
        }

        exreciseList = new List<ItemInfo>();
        for (int i = 0; i < pd.exreciseItems.Count; i++)
        {
            ItemInfo inf = new ItemInfo(pd.exreciseItems[i]);
            exreciseList.Add(inf);
        }

        mercanarList = new List<ItemInfo>();
        for (int i = 0; i < pd.mercanarItems.Count; i++)
        {
            ItemInfo inf = new ItemInfo(pd.mercanarItems[i]);
            mercanarList.Add(inf);
        }

        gameMoneyList = new List<ItemInfo>();
        for (int i = 0; i < pd.gameMoneyItems.Count; i++)
        {
            ItemInfo inf = new ItemInfo(pd.gameMoneyItems[i]);
            gameMoneyList.Add(inf);
        }

        exreciseChipList = new List<ItemInfo>();
        for (int i = 0; i < pd.exreciseChipItems.Count; i++)
        {
            ItemInfo inf = new ItemInfo(pd.exreciseChipItems[i]);
            exreciseChipList.Add(inf);
        }

        equipChipList = new List<ItemInfo>();
        for (int i = 0; i < pd.equipChipItems.Count; i++)
        {
            ItemInfo inf = new ItemInfo(pd.equipChipItems[i]);
            inf = ChangeEquip(inf, pd.role.id);
            equipChipList.Add(inf);
        }

        equipList = new List<ItemInfo>();
        for (int i = 0; i < pd.equipItems.Count; i++)
        {
            ItemInfo inf = new ItemInfo(pd.equipItems[i]);
            inf = ChangeEquip(inf, pd.role.id);
            equipList.Add(inf);
        }
    }

    /// <summary>
    /// True as soon as any owned equip reports IsNewItem; false when the list is empty.
    /// </summary>
    public bool HasNewEquip()
    {
        for(int i =0; i < equipList.Count; i++)
        {
            if (equipList[i].IsNewItem())
                return true;
        }
        return false;
    }

    public bool HasNewMercenary()
    {
        for (int i = 0; i < mercanarList.Count; i++)
        {
            if (mercanarList[i].IsNewItem())
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the count of the first currency stack whose type matches, or 0 when none does.
    /// </summary>
    public int GetMoneyNumber(ItemType type)
    {
        for(int i = 0; i < gameMoneyList.Count; i ++)
        {
            if (gameMoneyList[i].GetItemType() == type)
                return gameMoneyList[i].GetNum();
        }
        return 0;
    }

    public ItemInfo GetMoneyItemById(int id)
    {
        for (int i = 0; i < gameMoneyList.Count; i++)
        {
            if (gameMoneyList[i].GetId() == id)
                return gameMoneyList[i];
        }
        return null;
    }

    public ItemInfo GetMercenarChipById(int id)
    {
        for (int i = 0; i < mercanarChipList.Count; i++)
        {
            if (mercanarChipList[i].GetId() == id)
                return mercanarChipList[i];
        }
        return null;
    }

    public ItemInfo GetEquipAdvItem(int id)
    {
        for (int i = 0; i < equipAdvanceList.Count; i++)
        {
            if (equipAdvanceList[i].GetId() == id)
                return equipAdvanceList[i];
        }
        return null;
    }

    /// <summary>
    /// The id must be in equipAdvanceList, because the lookup result is used without a null check.
    /// The removed object is still held in inf, so it can still be reported after it leaves the
    /// list.
    /// </summary>
    public void UseEquipAdvItem(int id, int count)
    {
        
        ItemInfo inf = GetEquipAdvItem(id);
        Debug.Log("use item = id  = " + id);
        inf.Del(count);
        if (inf.GetNum() <= 0)
        {
            equipAdvanceList.Remove(inf);
        }
        Singleton<BatNet>.Instance.PropsUse(Singleton<PlayerData>.Instance.GetNickName(), inf.GetId().ToString(), inf.GetName(), count);
        Singleton<BatNet>.Instance.SaveEquipAdvList();
    }


    /// <summary>
    /// Same flow as UseEquipAdvItem, but for mercenary chips and with a different save call.
    /// </summary>
    public void UseMercenarChip(int id, int count)
    {
        ItemInfo inf = GetMercenarChipById(id);
        inf.Del(count);
        if(inf.GetNum() <= 0)
        {
            mercanarChipList.Remove(inf);
        }
        Singleton<BatNet>.Instance.PropsUse(Singleton<PlayerData>.Instance.GetNickName(), inf.GetId().ToString(), inf.GetName(), count);
        Singleton<BatNet>.Instance.SaveEquipMercanarChip();
    }

    /// <summary>
    /// Scans every default chip id first and then every fashion chip id, and stops at the first
    /// chip that can be composed. So each call composes at most one equip, and callers that want
    /// all possible composes must call again until it returns null.
    /// </summary>
    public ItemInfo CheckComposeEquips()
    {
        for (int i = 0; i < GameConfig.defaultChips.Length; i ++)
        {
            for (int j = 0; j < GameConfig.defaultChips[i].Length; j ++)
            {
                ItemInfo inf = checks((int)GameConfig.defaultChips[i][j]);
                if (inf != null)
                    return inf;
            }
        }

        for(int i = 0; i < GameConfig.fashionChips.Length; i ++)
        {
            for(int j = 0; j < GameConfig.fashionChips[i].Length; j ++)
            {
                ItemInfo inf = checks((int)GameConfig.fashionChips[i][j]);
                if (inf != null)
                    return inf;
            }
        }

        return null;
    }

    /// <summary>
    /// A compose happens only when the chip is owned, the equip it composes into is not owned yet,
    /// and the stack holds at least that equip's GetComposeNeedChipsCount. The chips are spent
    /// before AddItem runs. The method returns the compInf it built here, not the value that
    /// AddItem returns.
    /// </summary>
    private ItemInfo checks(int id)
    {
        ItemInfo chip = GetEquipChipById(id);
        if (chip == null)
            return null;

        if(GetEquipById(chip.GetCompId()) == null)
        {
            ItemInfo compInf = new ItemInfo(chip.GetCompId(), 1, true, true);
            if(chip.GetNum() >= compInf.GetComposeNeedChipsCount())
            {
                UseEquipChip(chip, compInf.GetComposeNeedChipsCount());
                AddItem(compInf);
                return compInf;
            }
        }
        return null;
    }

    /// <summary>
    /// The item must be in exreciseChipList: if no id matches, inf stays null and Del is called on
    /// it. Both a per-item save and a whole-list save follow the report.
    /// </summary>
    public void UseExrChip(int id, int count)
    {
        ItemInfo inf = null;
        for(int i = 0; i < exreciseChipList.Count; i ++)
        {
            if (exreciseChipList[i].GetId() == id)
            {
                inf = exreciseChipList[i];
                break;
            }
        }
        inf.Del(count);
        if (inf.GetNum() <= 0)
        {
            exreciseChipList.Remove(inf);
        }
        Singleton<BatNet>.Instance.PropsUse(Singleton<PlayerData>.Instance.GetNickName(), inf.GetId().ToString(), inf.GetName(), count);
        Singleton<BatNet>.Instance.SaveItemByType(inf);
        Singleton<BatNet>.Instance.SaveExreciseChipList();
    }

    /// <summary>
    /// Same pattern as UseExrChip, but for currency. Only the per-item save is made.
    /// </summary>
    public void UseMoney(int id, int count)
    {
        ItemInfo inf = null;
        for (int i = 0; i < gameMoneyList.Count; i ++)
        {
            if(gameMoneyList[i].GetId() == id)
            {
                inf = gameMoneyList[i];
                break;
            }
        }
        inf.Del(count);
        if (inf.GetNum() <= 0 )
        {
            gameMoneyList.Remove(inf);
        }

        Singleton<BatNet>.Instance.PropsUse(Singleton<PlayerData>.Instance.GetNickName(), inf.GetId().ToString(), inf.GetName(), count);
        Singleton<BatNet>.Instance.SaveItemByType(inf);
    }

    public ItemInfo GetEquipChip(int id)
    {
        for (int i = 0; i < equipChipList.Count; i ++)
        {
            if (equipChipList[i].GetId() == id)
                return equipChipList[i];
        }
        return null;
    }

    /// <summary>
    /// Unlike the other Use methods, this one takes the ItemInfo itself and only decrements and
    /// saves; it does not remove the stack from equipChipList.
    /// </summary>
    public void UseEquipChip(ItemInfo inf, int count)
    {
        inf.Del(count);
        Singleton<BatNet>.Instance.PropsUse(Singleton<PlayerData>.Instance.GetNickName(), inf.GetId().ToString(), inf.GetName(), count);
        Singleton<BatNet>.Instance.SaveEquipChips();
    }

    /// <summary>
    /// Gathers every owned equip that matches the slot, the suit relation and the fashion flag, and
    /// returns the one with the highest GetRare. Because the comparison is a strict greater-than,
    /// the earliest entry wins a tie. It returns null when nothing matches.
    /// </summary>
    private ItemInfo GetEquip(int equipPos, int related, bool fashion)
    {
        List<ItemInfo> selfInfs = new List<ItemInfo>();
        for (int i = 0; i < equipList.Count; i++)
        {
            if (equipList[i].GetEquipPos() == equipPos && equipList[i].GetSuitRelated() == related && equipList[i].IsFashion() == fashion)
                selfInfs.Add(equipList[i]);
        }
        if (selfInfs.Count == 0)
            return null;
        ItemInfo maxR = selfInfs[0];
        for (int i = 0; i < selfInfs.Count; i++)
        {
            if (selfInfs[i].GetRare() > maxR.GetRare())
                maxR = selfInfs[i];
        }

        return maxR;
    }

    public ItemInfo GetExerciseChipById(int id)
    {
        for(int i = 0; i < exreciseChipList.Count; i ++)
        {
            if (exreciseChipList[i].GetId() == id)
                return exreciseChipList[i];
        }
        return null;
    }

    /// <summary>
    /// Returns 0 both when the chip is absent and when its stack is empty.
    /// </summary>
    public int GetExerciseChipCount(int id)
    {
        for (int i = 0; i < exreciseChipList.Count; i++)
        {
            if (exreciseChipList[i].GetId() == id)
                return exreciseChipList[i].GetNum();
        }
        return 0;
    }

    public ItemInfo GetEquipChipById(int id)
    {
        for (int i = 0; i < equipChipList.Count; i ++)
        {
            if (equipChipList[i].GetId() == id)
                return equipChipList[i];
        }
        return null;
    }

    public ItemInfo GetExreciseById(int id)
    {
        for(int i = 0; i < exreciseList.Count; i ++)
        {
            if (exreciseList[i].GetId() == id)
                return exreciseList[i];
        }
        return null;
    }

    public ItemInfo GetMercenaryById(int id)
    {
        for (int i = 0; i < mercanarList.Count; i ++)
        {
            if (mercanarList[i].GetId() == id)
                return mercanarList[i];
        }
        return null;
    }

    public ItemInfo GetEquipById(int id)
    {
        for(int i = 0; i < equipList.Count; i ++)
        {
            if (equipList[i].GetId() == id)
                return equipList[i];
        }
        return null;
    }

	/// <summary>
	/// Builds one display entry per default chip of slot ind. Entry i uses relation i+1, so entry 0
	/// looks for related 1. Each entry prefers the best owned equip, then an owned chip, and
	/// otherwise a new chip ItemInfo with the default count. When fashion is true, the array is
	/// never built and the method returns null.
	/// </summary>
	public ItemInfo[] GetEquipByTypes(int ind, bool fashion)
	{
        ItemInfo[] ret = null;
        if (!fashion)
        {
            ret = new ItemInfo[GameConfig.defaultChips[ind].Length];
            for(int i = 0; i < ret.Length; i ++)
            {
                ItemInfo eq = GetEquip(ind, i + 1, fashion);
                if(eq != null)
                {
                    ret[i] = eq;
                }else
                {
                    ret[i] = GetEquipChipById((int)GameConfig.defaultChips[ind][i]);
                    if (ret[i] == null)
                    {
                        ret[i] = new ItemInfo((int)GameConfig.defaultChips[ind][i]);
                    }
                }

            }
        }
        return ret;
	}

    /// <summary>
    /// Money-like types, such as gold, diamonds, power and mop-up tickets, all share gameMoneyList.
    /// </summary>
    public List<ItemInfo> GetItemInList(ItemType ty)
    {
        List<ItemInfo> ret = null;
        switch(ty)
        {
            case ItemType.EQUIP:
                ret = equipList;
                break;
            case ItemType.EQUIP_CHIP:
                ret = equipChipList;
                break;
            case ItemType.EXERCISE:
                ret = exreciseList;
                break;
            case ItemType.EXERCISE_CHIP:
                ret = exreciseChipList;
                break;
            case ItemType.MERCENARY:
                ret = mercanarList;
                break;
            case ItemType.MERCENARY_CHIP:
                ret = mercanarChipList;
                break;
            case ItemType.GOLD:
            case ItemType.DAIMOND:
            case ItemType.FIGHTSOURCE:
            case ItemType.POWER:
            case ItemType.VS_MONEY:
            case ItemType.SKILL_STONE:
            case ItemType.MOP_UP:
                ret = gameMoneyList;
                break;
            default:
                ret = equipAdvanceList;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Each piece of the suit goes through the full AddItem path, including its own PropsOut. A
    /// second PropsOut with count 1 is then sent for that piece.
    /// </summary>
    public void AddSuit(int suitId)
    {
        List<ItemInfo> inf = GameDB.GetSuitById(suitId);
        for(int i = 0; i < inf.Count; i ++)
        {
            AddItem(inf[i]);
            Singleton<BatNet>.Instance.PropsOut(Singleton<PlayerData>.Instance.GetNickName(), inf[i].GetId().ToString(), inf[i].GetName(), 1);
        }
    }

    /// <summary>
    /// A suit counts as owned once six or more equips carry its suit id. Duplicate equips with the
    /// same suit id each count toward the six.
    /// </summary>
    public bool HasSuit(int id)
    {
        int num = 0;
        for(int i = 0; i < equipList.Count; i ++)
        {
            if (equipList[i].GetSuitID() == id)
                num++;
        }
        if(num >= 6)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// An equip is "base" when looking up its compose target and then taking that target's compose
    /// id leads back to its own id. For example, if 1001 composes into X and X's compose id is
    /// 1001, then 1001 is base.
    /// </summary>
    private bool IsBaseEquip(ItemInfo inf)
    {
        int baseId = new ItemInfo(inf.GetCompId()).GetCompId();
        if (inf.GetId() == baseId)
            return true;
        return false;
    }

    /// <summary>
    /// Maps a real rarity level to a number of chips: 0 gives 6, 1 gives 10, 2 gives 18, 3 gives 30
    /// and 4 gives 50. Any other level gives 1.
    /// </summary>
    private int GetRareNum(int re)
    {
        int ret = 1;
        switch(re)
        {
            case 0:
                ret = 6;
                break;
            case 1:
                ret = 10;
                break;
            case 2:
                ret = 18;
                break;
            case 3:
                ret = 30;
                break;
            case 4:
                ret = 50;
            break;
        }
        return ret;
    }

    /// <summary>
    /// Previews what an incoming equip would become, without adding it to the bag. An unowned base
    /// equip stays a fresh equip; anything else becomes a chip stack. For example, an equip at slot
    /// 0 with related 3 and real rarity level 2 becomes chip defaultChips[0][2] with a count of 18.
    /// The count here is not multiplied by the stack size, unlike AddToEquip.
    /// </summary>
    public ItemInfo EquipToChip(ItemInfo inf)
    {
        bool b_base = false;
        b_base = IsBaseEquip(inf);
        bool already = false;
        if(b_base)
        {
            if(GetEquipById(inf.GetId()) != null)
            {
                already = true;
                
            }
            if(!already)
            {
                inf = new ItemInfo(inf.GetId(), 1, true, true);
            }
        }
        
        if(!b_base || already)
        {
            int getNum = GetRareNum(inf.GetRealRareLv());
            // The suit relation counts from 1, while the columns of defaultChips count from 0.
            int rel = (int)inf.GetSuitConfig().Related - 1;
            int chipId = (int)GameConfig.defaultChips[inf.GetEquipPos()][rel];

            inf = new ItemInfo(chipId, 1, getNum, inf.GetRare());
            inf.SetItemToClip(true);
            
        }
        return inf;
    }

    /// <summary>
    /// When doNotchange is set, the conversion is skipped and the item is only flagged as new.
    /// Otherwise the equip is kept only if it is base and not yet owned. Every other equip becomes
    /// chips, and the chip count scales with the incoming stack. For example, 2 copies at real
    /// rarity level 1 give 10 × 2 = 20 chips.
    /// </summary>
    private ItemInfo AddToEquip(ItemInfo inf, bool doNotchange)
    {
        if(!doNotchange)
        {
            bool b_base = false;
            b_base = IsBaseEquip(inf);
            
            ItemInfo autoChange = inf;
            bool alreadyHas = false;
            if (b_base)
            {
                Debug.Log(inf.GetName()  + " is base equ");
                if (GetEquipById(inf.GetId()) != null)
                {
                    alreadyHas = true;
                }
                if (!alreadyHas)
                {
                    inf = new ItemInfo(inf.GetId(), 1, true, true);
                    if (inf.GetRare() >= 6)
                    {
                        // A server-wide announcement is sent only for a newly gained base equip
                        // with a rarity of 6 or more.
                        Singleton<BatNet>.Instance.SendBorderCast(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("恭喜玩家 {0} 获得装备{1}"), Singleton<PlayerData>.Instance.GetNickName(), inf.GetName()));
                        Singleton<BatNet>.Instance.SendBorderCast(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("恭喜玩家 {0} 获得装备{1}"), Singleton<PlayerData>.Instance.GetNickName(), inf.GetName()));
                    }
                    Debug.Log("get base equpit " + inf.GetName());
                }

            }

            if (!b_base || alreadyHas)
            {
                int getNum = GetRareNum(inf.GetRealRareLv());
                int rel = (int)inf.GetSuitConfig().Related - 1;
                int chipId = (int)GameConfig.defaultChips[inf.GetEquipPos()][rel];

                inf = new ItemInfo(chipId, 1, getNum * inf.GetNum(), inf.GetRare());
                inf.SetItemToClip(true);

            }
            Debug.Log("additem " + autoChange.GetName() + " autoChange to " + inf.GetName());
        }
        // The result is flagged as new even when it has been converted into chips.
        inf.SetNewItem();
        return inf;
    }

    /// <summary>
    /// Exercises are looked up by param, plus an offset of 14 for the woman role. For example,
    /// param 3 becomes 17 for that role. A missing exercise logs an error and returns null, which
    /// makes AddItem store nothing. An exercise in state 0 is unlocked with a count of 1 and saved.
    /// Any other state turns the item into its compose-target chip, with a count from GetRareNum.
    /// </summary>
    private ItemInfo AddToExrecise(ItemInfo inf)
    {
        int pram = 0;
        //看是否是女英雄
        if (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRoleId() == (int)GameConfig.WOMAN_PLAYER)
        {
            pram = 14;
        }

        ExerciseInfo syItem = Singleton<PlayerData>.Instance.selfData.GetExrecisesById(inf.GetParam() + pram);
        if (syItem == null)
        {
            Debug.LogError("add Excerisitem is null id = " + inf.GetId() + " parma = " + inf.GetParam());
            return null;
        }
        if (syItem.GetState() == 0)
        {
            inf.SetNum(1);
            syItem.SetWaitOpen();
            if (inf.GetRare() >= 6)
            {
                Singleton<BatNet>.Instance.SendBorderCast(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("恭喜玩家\u00A0{0}\u00A0获得秘籍{1}"), Singleton<PlayerData>.Instance.GetNickName(), inf.GetName()));
                Singleton<BatNet>.Instance.SendBorderCast(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("恭喜玩家\u00A0{0}\u00A0获得秘籍{1}"), Singleton<PlayerData>.Instance.GetNickName(), inf.GetName()));
            }
            Singleton<BatNet>.Instance.SaveExecises();
        }else
        {
            int getNum = GetRareNum(inf.GetRealRareLv());

            inf = new ItemInfo(inf.GetCompId(), 1, getNum, inf.GetRare());
            inf.SetItemToClip(true);
        }
        return inf;
    }

    /// <summary>
    /// A mercenary in state 0 or 6 is unlocked at level 1 and saved. Otherwise the item becomes
    /// chips, the same way exercises do.
    /// </summary>
    private ItemInfo AddToMercenary(ItemInfo inf)
    {
        MercenarInfo mer = Singleton<PlayerData>.Instance.GetMercenaryById(inf.GetParam());
        if (mer == null)
            return null;
        if (mer.GetState() == 0 || mer.GetState() == 6)
        {
            inf.SetNum(1);
            mer.SetLv(1);
            mer.SetWaitOpen();
            if (inf.GetRare() >= 6)
            {
                Singleton<BatNet>.Instance.SendBorderCast(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("恭喜玩家\u00A0{0}\u00A0获得佣兵{1}"), Singleton<PlayerData>.Instance.GetNickName(), inf.GetName()));
                Singleton<BatNet>.Instance.SendBorderCast(string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("恭喜玩家\u00A0{0}\u00A0获得佣兵{1}"), Singleton<PlayerData>.Instance.GetNickName(), inf.GetName()));
            }
            // A new mercenary is placed in a team slot automatically only while fewer than three
            // are in use and the mercenary guide is no longer needed. BOSS-type mercenaries may
            // only take slot 2; all others take the first empty one of slots 0 and 1. In every
            // case, the player's level must reach that slot's unlock level.
            if (Singleton<PlayerData>.Instance.selfData.GetUseMercenarCount() < 3 && !Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Mercenary))
            {
                MercenarInfo[] hasItems = Singleton<PlayerData>.Instance.selfData.GetCurrentMercenar();
                if (mer.GetMercanarType() == MercenarType.BOSS)
                {
                    if (hasItems[2] == null && Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetLv(false) >= GameDB.GetSettings().GetMerUnloack(2))
                    {
                        Singleton<PlayerData>.Instance.selfData.SetCurrentMercenar(2, mer);
                    }
                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        if (hasItems[i] == null && Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetLv(false) >= GameDB.GetSettings().GetMerUnloack(i))
                        {
                            Singleton<PlayerData>.Instance.selfData.SetCurrentMercenar(i, mer);
                            break;
                        }
                    }
                }
            }
            Singleton<BatNet>.Instance.SaveMercanars();
        }else
        {
            int getNum = GetRareNum(inf.GetRealRareLv());
            inf = new ItemInfo(inf.GetCompId(), 1, getNum, inf.GetRare());
            inf.SetItemToClip(true);
        }
        return inf;
    }

    /// <summary>
    /// The result of the type-specific step replaces inf, so the item that is stored and reported
    /// may be a chip stack rather than the item passed in. A null result from that step ends the
    /// call before anything is stored or reported.
    /// </summary>
    public ItemInfo AddItem(ItemInfo inf, bool needSave = false, bool doNotChange = false)
    {
        inf = ChangeEquip(inf, Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRoleId());
        switch(inf.GetItemType())
        {
            case ItemType.EQUIP:
                inf = AddToEquip(inf, doNotChange);
                break;
            case ItemType.EXERCISE:
                inf = AddToExrecise(inf);
                break;
            case ItemType.MERCENARY:
                inf = AddToMercenary(inf);
                break;
        }
        if (inf == null)
            return null;

        // A stack with the same id absorbs the incoming count; otherwise the incoming object
        // itself is appended. In the merge case, the method returns the incoming object, not the
        // stored stack.
        List<ItemInfo> items = GetItemInList(inf.GetItemType());
        bool has = false;
        for(int i = 0; i < items.Count; i ++)
        {
            if(items[i].GetId() == inf.GetId())
            {
                items[i].Add(inf.GetNum());
                has = true;
                break;
            }
        }
        if(!has)
        {
            items.Add(inf);
        }

        // Mop-up tickets are capped at 999. This check reads the bag held by the PlayerData
        // singleton, not necessarily this instance, and shows a tip when it clamps the count.
        if(inf.GetItemType() == ItemType.MOP_UP)
        {
            ItemInfo mopupItem = Singleton<PlayerData>.Instance.GetBag().GetMoneyItemById((int)GameConfig.MOPUP_ITEM);
            if (mopupItem.GetNum() > 999)
            {
                mopupItem.SetNum(999);
                TipTools.ShowTip("扫荡券数量已经达到上限999个！", 2);
            }
        }

        // Saving happens only on request; reporting and the achievement check always run.
        if(needSave)
        {
            Singleton<BatNet>.Instance.SaveItemByType(inf);
        }

        Singleton<BatNet>.Instance.PropsOut(Singleton<PlayerData>.Instance.GetNickName(), inf.GetId().ToString(), inf.GetName(), inf.GetNum());
        Singleton<PlayerData>.Instance.CheckAchieves();
        return inf;
    }

    /// <summary>
    /// Merges an item into its category list, the same way AddItem does, but without role
    /// remapping, chip conversion, saving or reporting.
    /// </summary>
    public void AddItemToList(ItemInfo inf)
    {
        List<ItemInfo> items = GetItemInList(inf.GetItemType());
        bool has = false;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].GetId() == inf.GetId())
            {
                items[i].Add(inf.GetNum());
                has = true;
                break;
            }
        }
        if (!has)
        {
            items.Add(inf);
        }
    }

    /// <summary>
    /// Moves equip and chip ids between the two role ranges, which are 78 ids apart. The man role
    /// uses ids below 1078 for equips and below 2078 for chips; any other role uses ids from those
    /// thresholds up. For example, equip 1005 for a non-man role becomes 1083, and 1080 for the man
    /// role becomes 1002. Level, count and rarity carry over to the new ItemInfo.
    /// </summary>
    private ItemInfo ChangeEquip(ItemInfo info, int roleID)
    {
        bool man = roleID == (int)GameConfig.MAN_PLAYER;
        ItemInfo inf = info;
        if (inf.GetItemType() == ItemType.EQUIP)
        {
            if (man && inf.GetId() >= 1078)
            {
                inf = new ItemInfo(info.GetId() - 78, info.GetLv(false), info.GetNum(), info.GetRare());
            }
            else if (!man && inf.GetId() < 1078)
            {
                inf = new ItemInfo(info.GetId() + 78, info.GetLv(false), info.GetNum(), info.GetRare());
            }
        }
        // This test reads the possibly replaced inf, while the remap below takes its id from the
        // original info.
        if (inf.GetItemType() == ItemType.EQUIP_CHIP)
        {
            if (man && inf.GetId() >= 2078)
            {
                inf = new ItemInfo(info.GetId() - 78, info.GetLv(false), info.GetNum(), info.GetRare());
            }
            else if (!man && inf.GetId() < 2078)
            {
                inf = new ItemInfo(info.GetId() + 78, info.GetLv(false), info.GetNum(), info.GetRare());
            }
        }

        return inf;

    }

}
