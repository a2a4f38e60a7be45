/*
 * Builds one player's role state from a PlayerPackage_R2 and derives the role's combat stats from
 * it. The state covers mercenary slots, exercises, skills, three equipment arrays and fight data.
 * The constructor fills these in a fixed order and ends with UpdateEquipPro and
 * UpdateRoleSkillPro, which cache equipPro, skillPro and mercenaryAddPro for the stat getters.
 * Stats come in three layers. Base adds role and equipment values, Attach adds the current
 * exercise, the fight's current property and passive skills, and Max combines the two, multiplying
 * HP, MP, attack and defence. useEquip2 and useFashion choose which equipment array the getters
 * and equip methods work on, and StartFightSys and Stop bracket a fight.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class RoleData
{
    /// <summary>
    /// Role record built from pd.role; it supplies the role id, level, base property and current
    /// exercise, and its current property is what StartFightSys and Stop reset and restore.
    /// </summary>
    private RoleInfo rinfo;
    /// <summary>
    /// Total of the active equipment set plus suit bonuses; null until UpdateEquipPro first runs,
    /// and every Base getter dereferences it.
    /// </summary>
    private BaseProperty equipPro = null;
    /// <summary>
    /// Total of active PASSIVE_SKILL skills, rebuilt by UpdateRoleSkillPro and read by the Attach
    /// getters.
    /// </summary>
    private BaseProperty skillPro = null;
    /// <summary>
    /// Total of active PASSIVE_SKILL_MERCENA skills, rebuilt together with skillPro; it is not
    /// added into any of the role's own stats here, only returned by GetMercenaryAddPro.
    /// </summary>
    private BaseProperty mercenaryAddPro = null;
    /// <summary>
    /// Fight state from pd.fight; its current property is summed into every non-elemental Attach
    /// getter and its HP/MP are added to the role when a fight starts.
    /// </summary>
    private FightInfo fight;
    private List<ExerciseInfo> exreciseList;
    private List<SkillInfo> skillList;
    private ForceInfo forceInfo;

    /// <summary>
    /// When true, GetShowEquips returns equipsF; stat totals never use the fashion array, because
    /// GetCurrentEquips ignores this flag.
    /// </summary>
    private bool useFashion;

    //替身属性
    private bool useEquip2;

    /// <summary>
    /// Inventory built from the same package; equipment slots below are filled by looking items up
    /// in it by id.
    /// </summary>
    public ItemBag bag = null;
    /// <summary>
    /// Main equipment, six slots indexed by equip position, with null for an empty slot.
    /// </summary>
    public ItemInfo[] equips = null;
    /// <summary>
    /// Second equipment set with the same layout; GetCurrentEquips, GetEquipByPos, Equip, TryEquip
    /// and UpdateEquipPro use it instead of equips while useEquip2 is true.
    /// </summary>
    public ItemInfo[] equips2 = null;
    /// <summary>
    /// Fashion slots, filled from pd.currentFashion or rebuilt wholesale by EquipSuit.
    /// </summary>
    public ItemInfo[] equipsF = null;//外观

    private string nickName;//角色昵称
    /// <summary>
    /// Skill ids in bar order; GetArenaSkillByIdx resolves an index here to a SkillInfo through
    /// GetActiveSkill.
    /// </summary>
    private List<int> ArenaUsedSkillList;//竞技场 技能栏
    /// <summary>
    /// Skill ids in bar order, resolved by GetBattleSkillByIdx the same way as the arena bar.
    /// </summary>
    public List<int> BattleUsedSkillList;//战斗 技能栏

    /// <summary>
    /// Mercenary slots, MAX_MERCENAR long; null marks an empty slot, which GetCurrentMercenarSave
    /// writes out as id 0.
    /// </summary>
    private MercenarInfo[] currentMercanar;
    private MercenarInfo[] arenaCurrentMercanar;//竞技场路所携带的怪物

    /// <summary>
    /// Stored by StartFightSys and invoked once by UpdateFightTime when the fight reports its end.
    /// </summary>
    private Action<bool> fightCallback;

    public int svr_arenaRank;//怪物竞技场排名
    public string pid;
    public long svr_createtimestamp;
    /// <summary>
    /// Count of equipped pieces per suit id, replaced on every UpdateEquipPro call; suit ids must
    /// be below 100 to index it.
    /// </summary>
    public int[] tempSuitArray = new int[100];//临时数组套装计算

    /// <summary>
    /// isArenaPlayer builds another player's role: it fills the normal mercenary slots, builds
    /// equipment the bag lacks from its id, and skips the starting-skill check.
    /// </summary>
    public RoleData(PlayerPackage_R2 pd, bool isArenaPlayer = false)
    {
        svr_createtimestamp = pd.svr_createtimestamp;
        pid = pd.pid;

        // Both arrays are MAX_MERCENAR long, so the package id arrays copied into them must not be
        // longer.
        currentMercanar = new MercenarInfo[GameConfig.MAX_MERCENAR];
        arenaCurrentMercanar = new MercenarInfo[GameConfig.MAX_MERCENAR];
        bag = new ItemBag(pd);

        // With no arena team saved, the package's arena ids become its normal team ids, so the
        // arena loop below always has an array to read.
        if (pd.arenaCurrentMercanar == null)
        {
            pd.arenaCurrentMercanar = pd.currentMercanar;
        }


        // Only arena players get normal mercenary slots filled here; for the own player they stay
        // null after construction unless SetCurrentMercenar sets them.
        if (isArenaPlayer)
        {
            // The loop runs over pd.currentMercanar.Length, so pd.arenaCurrentMercanar must be at
            // least as long; an id of 0 means an empty slot.
            for (int i = 0; i < pd.currentMercanar.Length; i++)
            {
                if (pd.currentMercanar[i] == 0)
                {
                    currentMercanar[i] = null;
                }
                else
                {
                    MercenarInfo currM = new MercenarInfo(pd.GetMercenaryById(pd.currentMercanar[i]), isArenaPlayer);
                    currentMercanar[i] = currM;
                }

                if (pd.arenaCurrentMercanar[i] == 0)
                {
                    arenaCurrentMercanar[i] = null;
                }
                else
                {
                    MercenarInfo currM = new MercenarInfo(pd.GetMercenaryById(pd.arenaCurrentMercanar[i]), isArenaPlayer);
                    arenaCurrentMercanar[i] = currM;
                    currM.UpdateProperty();
                }
            }
        }

        // The arena team is built for every player, with true always passed as MercenarInfo's
        // second argument, and each created mercenary gets UpdateProperty.
        for (int i = 0; i < pd.currentMercanar.Length; i++)
        {

            if (pd.arenaCurrentMercanar[i] == 0)
            {
                arenaCurrentMercanar[i] = null;
            }
            else
            {
                MercenarInfo currM = new MercenarInfo(pd.GetMercenaryById(pd.arenaCurrentMercanar[i]), true);
                arenaCurrentMercanar[i] = currM;
                currM.UpdateProperty();
            }
        }

        svr_arenaRank = pd.svr_arenaRank;

        // Exercises are built before rinfo because InitCurrentExrecises below looks up the role's
        // exercise in this list.
        exreciseList = new List<ExerciseInfo>();
        List<ItemInfo> execlist = bag.GetItemInList(ItemType.EXERCISE);
        for (int i = 0; i < pd.nExreciseList.Count; i++)
        {
            ExerciseInfo info = new ExerciseInfo(pd.nExreciseList[i]);
            exreciseList.Add(info);
        }

        rinfo = new RoleInfo(pd.role);
        // GetExrecisesById returns null when no exercise matches pd.role.useExec, and that null is
        // what InitCurrentExrecises then receives.
        rinfo.InitCurrentExrecises(GetExrecisesById(pd.role.useExec));
        nickName = pd.nickName;
        forceInfo = new ForceInfo(pd.force);
        fight = new FightInfo(pd.fight);

        skillList = new List<SkillInfo>();

        // Every configured role skill is considered, whether or not the package saved it, so
        // skillList holds saved skills plus unsaved ones of this role.
        List<RoleSkillConfig> roleSkillCfgList = GameDB.GetRoleSkillConfigs();
        for (int i = 0; i < roleSkillCfgList.Count; i++)
        {
            if (pd.GetSkillById(roleSkillCfgList[i]._id) == null)
            {
                if (rinfo.GetRoleId() == roleSkillCfgList[i].RoleID)
                {
                    // A config skill the package lacks is added as a fresh SkillInfo(id, 1, 0)
                    // only if its RoleID equals this role's id; other roles' unsaved skills are
                    // left out.
                    skillList.Add(new SkillInfo(roleSkillCfgList[i]._id, 1, 0));
                }
            }
            else
            {
                // A saved skill is kept whatever its RoleID, and both branches wrap the same saved
                // record.
                if (isArenaPlayer)
                {
                    SkillInfo s = new SkillInfo(pd.GetSkillById(roleSkillCfgList[i]._id));
                    skillList.Add(s);
                }
                else
                {
                    skillList.Add(new SkillInfo(pd.GetSkillById(roleSkillCfgList[i]._id)));
                }
            }
        }
        if (!isArenaPlayer)
        {
            //检查老帐号有没有把初始功法打开
            List<int> checkids = new List<int>();
            // Exercise config 1 is used, or 15 when the role is WOMAN_PLAYER; its SkillIDValue
            // entries are read 1-based, from 1 through ListCount.
            ExercisesConfig excuconfig = GameDB.GetExercisesConfig(1);
            if (rinfo.GetRoleId() == GameConfig.WOMAN_PLAYER)
            {
                excuconfig = GameDB.GetExercisesConfig(15);
            }

            for (int i = 1; i <= excuconfig.SkillIDValue.ListCount(); i++)
            {
                checkids.Add((int)excuconfig.SkillIDValue.GetValue(i));
            }

            SkillInfo checkinfo = null;
            for (int i = 0; i < checkids.Count; i++)
            {
                // Each listed id must be present in skillList, since GetName and IsActive are
                // called on the result without a null check.
                checkinfo = GetSkill(checkids[i]);
                Debug.Log(checkinfo.GetName());
                if (!checkinfo.IsActive())
                {
                    Debug.Log("老帐号技能没有开启");
                    // Opening here runs before UpdateRoleSkillPro at the end of the constructor,
                    // so any newly opened passive skill is included in skillPro.
                    checkinfo.Open();
                }
            }
        }

        //角色装备

        equips = new ItemInfo[6];
        // Package slot i maps to slot i here, so pd.currentEquips may hold at most 6 entries; an
        // id of 0 leaves the slot null.
        for (int i = 0; i < pd.currentEquips.Length; i++)
        {
            int id = pd.currentEquips[i];
            // The id is remapped for this role before the bag lookup, so the lookup uses the
            // converted id.
            id = ChangeEquipID(id, rinfo.GetRoleId());
            if (id != 0)
            {
                if (isArenaPlayer)
                {
                    // An arena player's item missing from the bag is rebuilt from its id alone and
                    // given its property through UpdateProperty.
                    if (bag.GetEquipById(id) == null)
                    {
                        equips[i] = new ItemInfo(id);
                        equips[i].UpdateProperty();
                    }
                    else
                    {
                        equips[i] = bag.GetEquipById(id);
                    }
                }
                else
                {
                    // For the own player the slot takes whatever the bag returns for the id.
                    equips[i] = bag.GetEquipById(id);
                }

            }
        }

        equips2 = new ItemInfo[6];
        // The second set is optional in the package; without it all six slots stay null.
        if (pd.currentEquips2 != null)
        {
            for (int i = 0; i < pd.currentEquips2.Length; i++)
            {
                int id = pd.currentEquips2[i];
                id = ChangeEquipID(id, rinfo.GetRoleId());
                if (id != 0)
                {
                    equips2[i] = bag.GetEquipById(id);
                }
            }
        }

        equipsF = new ItemInfo[6];
        if (pd.currentFashion != null)
        {
            for (int i = 0; i < pd.currentFashion.Length; i++)
            {
                // Fashion ids skip ChangeEquipID and go straight to the bag lookup.
                if (pd.currentFashion[i] != 0)
                {
                    equipsF[i] = bag.GetEquipById(pd.currentFashion[i]);
                }
            }
        }

        ArenaUsedSkillList = pd.arenaUsedSkillList;

        BattleUsedSkillList = pd.battleUsedSkillList;
        useFashion = pd.isFashion;
        useEquip2 = pd.isEquip2;
        // UpdateEquipPro reads useEquip2 through GetCurrentEquips, so both flags are set before
        // the totals are computed.
        UpdateEquipPro();
        UpdateRoleSkillPro();
    }

    /// <summary>
    /// 是否男性
    /// </summary>
    /// <returns></returns>
    public bool IsMan()
    {
        // Only MAN_PLAYER counts as male; any other role id gives false.
        bool isMan = (GetRoleInfo().GetRoleId() == GameConfig.MAN_PLAYER);
        return isMan;
    }

    /// <summary>
    /// 设置当前怪物
    /// </summary>
    /// <param name="ind"></param>
    /// <param name="mer"></param>
    public void SetCurrentMercenar(int ind, MercenarInfo mer)
    {
        // ind must be below MAX_MERCENAR; passing null empties the slot.
        currentMercanar[ind] = mer;
    }
    /// <summary>
    /// 设置当前怪物
    /// </summary>
    /// <param name="ind"></param>
    /// <param name="mer"></param>
    public void SetArenaCurrentMercenar(int ind, MercenarInfo mer)
    {
        // Same rules as SetCurrentMercenar, applied to the arena team.
        arenaCurrentMercanar[ind] = mer;
    }

    /// <summary>
    /// 获取当前携带怪物数
    /// </summary>
    /// <returns></returns>
    public int GetUseMercenarCount()
    {
        // Empty slots are null, so only filled ones are counted; for example, a team of two
        // mercenaries and three empty slots gives 2.
        int count = 0;
        for (int i = 0; i < currentMercanar.Length; i++)
        {
            if (currentMercanar[i] != null)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// 获取当前携带怪物
    /// </summary>
    /// <returns></returns>
    public MercenarInfo[] GetCurrentMercenar()
    {
        // Returns the live array, so writes into it change this role's team directly.
        return currentMercanar;
    }
    public MercenarInfo[] GetArenaCurrentMercenar()
    {
        return arenaCurrentMercanar;
    }
    /// <summary>
    /// 获取当前携带怪物
    /// </summary>
    /// <returns></returns>
    public int[] GetCurrentMercenarSave()
    {
        // Empty slots stay 0, the same marker the constructor reads as empty, so the ids
        // round-trip; slots [id 5, null, id 9] give [5, 0, 9, …].
        int[] ids = new int[GameConfig.MAX_MERCENAR];
        for (int i = 0; i < currentMercanar.Length; i++)
        {
            if (currentMercanar[i] != null)
            {
                ids[i] = currentMercanar[i].GetId();
            }
        }
        return ids;
    }

    public int[] GetArenaCurrentMercenarSave()
    {
        // Same encoding as GetCurrentMercenarSave, for the arena team.
        int[] ids = new int[GameConfig.MAX_MERCENAR];
        for (int i = 0; i < arenaCurrentMercanar.Length; i++)
        {
            if (arenaCurrentMercanar[i] != null)
            {
                ids[i] = arenaCurrentMercanar[i].GetId();
            }
        }
        return ids;
    }



    public bool UseFashion()
    {
        return useFashion;
    }

    public bool UseEquip2()
    {
        return useEquip2;
    }

    public void SetUseEquip2(bool b)
    {
        useEquip2 = b;
    }

    public SkillInfo GetBattleSkillByIdx(int idx)
    {
        // idx must be below the bar's Count; the result is null when the skill is missing or has
        // no active skill id.
        return GetActiveSkill(BattleUsedSkillList[idx]);
    }


    public BaseProperty GetEquipProperty()
    {
        return equipPro;
    }

    public void SetArenaUsedSkillList(List<int> list)
    {
        ArenaUsedSkillList = list;
        // The local list is replaced first, then the same list is passed to BatNet for saving.
        Singleton<BatNet>.Instance.SaveArenaUsedSkillList(list);
    }

    public List<int> GetArenaUsedSkillList()
    {
        return ArenaUsedSkillList;
    }

    public SkillInfo GetArenaSkillByIdx(int idx)
    {
        return GetActiveSkill(ArenaUsedSkillList[idx]);
    }

    public void SetNickName(string n)
    {
        nickName = n;
    }

    public string GetNickName()
    {
        return nickName;
    }

    /// <summary>
    /// 获取所各有的功法
    /// </summary>
    /// <returns></returns>
    public List<ExerciseInfo> GetAllExrecises()
    {
        return exreciseList;
    }

    public ForceInfo GetForceInfo()
    {
        return forceInfo;
    }

    /// <summary>
    /// 或去角色信息
    /// </summary>
    /// <returns></returns>
    public RoleInfo GetRoleInfo()
    {
        return rinfo;
    }

    /// <summary>
    /// 技能
    /// </summary>
    /// <returns></returns>
    public SkillInfo GetSkill(int id)
    {
        // Linear search returning the first skill with the id, or null when none matches.
        for (int i = 0; i < skillList.Count; i++)
        {
            if (skillList[i].GetId() == id)
            {
                return skillList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取带释放技能
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public SkillInfo GetActiveSkill(int id)
    {
        // The first skill with a matching id decides the result, so when its GetActiveSkillID is 0
        // the method returns null without checking later entries.
        for (int i = 0; i < skillList.Count; i++)
        {
            if (skillList[i].GetId() == id)
            {
                if (skillList[i].GetActiveSkillID() != 0)
                {
                    return skillList[i];
                }
                else
                {
                    return null;
                }
            }
        }
        return null;
    }

    public SkillInfo GetSkillByActiveName(string activeName)
    {
        // Only ACTIVE_SKILL entries are checked, matching their config's SkillNumb against the
        // name with CompareTo equal to 0; returns null when none match.
        foreach (SkillInfo skill in skillList)
        {
            if (skill.GetType() == SkillType.ACTIVE_SKILL)
            {
                if (skill.GetRoleAskillConfig().SkillNumb.CompareTo(activeName) == 0)
                {
                    return skill;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 获取技能根据类型
    /// </summary>
    /// <returns></returns>
    public List<SkillInfo>[] GetSkillByType()
    {
        // The three lists are indexed by skill type value 0, 1 and 2, and each holds only skills
        // whose role id is this role's.
        List<SkillInfo>[] skillArr = new List<SkillInfo>[3] ;
        for (int i = 0; i < skillArr.Length; i++)
        {
            skillArr[i] = new List<SkillInfo>();
            for (int j = 0; j < skillList.Count; j++)
            {
                if (skillList[j].GetType() == i 
                     && rinfo.GetRoleId() == skillList[j].GetRoleId())
                {
                    skillArr[i].Add(skillList[j]);
                }
            }
        }
        //主角技能 排序
        if (rinfo.GetRoleId() == GameConfig.MAN_PLAYER)
        {
            var info =  skillArr[0][2];
            skillArr[0][2] = skillArr[0][0];
            skillArr[0][0] = info;
        }
        else
        {
            var info = skillArr[0][1];
            skillArr[0][1] = skillArr[0][0];
            skillArr[0][0] = info;
        }
        
        
       
        return skillArr;
    }

    /// <summary>
    /// 获取已经学习的技能(主动技能)
    /// </summary>
    /// <returns></returns>
    public List<SkillInfo> GetHasSkill()
    {
        // Learned skills are active-type skills of this role whose state is anything but LOCK.
        List<SkillInfo> activeSkill = new List<SkillInfo>();
        for (int i = 0; i < skillList.Count; i++)
        {
            if (skillList[i].GetType() == SkillType.ACTIVE_SKILL 
                 && skillList[i].GetRoleId() == rinfo.GetRoleId() 
                 && skillList[i].GetState() != (int)SkillState.LOCK)
            {
                activeSkill.Add(skillList[i]);
            }
        }
        return activeSkill;
    }

    public List<SkillInfo> GetAllSkill()
    {
        return skillList;
    }

    /// <summary>
    /// 获取功法信息
    /// </summary>
    /// <returns></returns>
    public ExerciseInfo GetExrecisesById(int id)
    {
        // Returns the first exercise with the id, or null when none matches.
        for (int i = 0; i < exreciseList.Count; i++)
        {

            if (exreciseList[i].GetId() == id)
            {
                return exreciseList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取等级
    /// </summary>
    /// <returns></returns>
    public int GetLv()
    {
        // Reads the role level with false as GetLv's argument; GetLvString turns this into a
        // title.
        return rinfo.GetLv(false);
    }

    /// <summary>
    /// 装备
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool CheckEquipById(int id)
    {
        // Checks only the active set, so an item equipped only in the inactive set returns false.
        for (int i = 0; i < GetCurrentEquips().Length; i++)
        {
            if (GetCurrentEquips()[i] == null)
            {
                continue;
            }
            if (id == GetCurrentEquips()[i].GetId())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only occupied slots whose item has the same equip position are replaced: every such slot in
    /// equips, but just the first one in equips2. Empty slots are not filled, and equipPro is not
    /// recomputed here.
    /// </summary>
    public void ChangeEquip(ItemInfo newItem)
    {
        for (int i = 0; i < equips.Length; i++)
        {
            if (equips[i] != null)
            {
                if (equips[i].GetEquipPos() == newItem.GetEquipPos())
                {
                    equips[i] = newItem;
                }
            }

        }
        for (int i = 0; i < equips2.Length; i++)
        {
            if (equips2[i] != null)
            {
                if (equips2[i].GetEquipPos() == newItem.GetEquipPos())
                {
                    equips2[i] = newItem;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 获取当前装备 给 角色画面看
    /// </summary>
    /// <returns></returns>
    public ItemInfo GetEquipByPos(int index)
    {
        // index selects a slot in the active set, main or second.
        return (useEquip2 ? equips2 : equips)[index];
    }

    public ItemInfo[] GetEquipByTypes(int ind, bool fashion = false)
    {
        return bag.GetEquipByTypes(ind, fashion);
    }


    /// <summary>
    /// 角色展示
    /// </summary>
    /// <returns></returns>


    public ItemInfo[] GetShowEquips()
    {
        // Display priority is fashion first, then the second set, then the main set.
        return (useFashion ? equipsF : (useEquip2 ? equips2 : equips));
    }

    public ItemInfo[] GetCurrentEquips()
    {
        return useEquip2 ? equips2 : equips;
    }

    public ItemInfo[] GetEquip1()
    {
        return equips;
    }

    public ItemInfo[] getEquip2()
    {
        return equips2;
    }

    /// <summary>
    /// The slot comes from the item's own equip position, which must be 0 to 5; the totals are
    /// recomputed at once.
    /// </summary>
    public void Equip(ItemInfo inf)
    {
        //防止替身的时候替换主角装备
        (useEquip2 ? equips2 : equips)[inf.GetEquipPos()] = inf;
        UpdateEquipPro();
    }

    //套装装备
    public void EquipSuit(int suidId)
    {
        // The fashion array is rebuilt from every bag item with the suit id, so an item later in
        // the bag overwrites an earlier one at the same position; useFashion is left unchanged.
        equipsF = new ItemInfo[6];
        for (int i = 0; i < bag.equipList.Count; i++)
        {
            if (bag.equipList[i].GetSuitID() == suidId)
            {
                Debug.Log(" suiid = " + suidId + " equip name = " + bag.equipList[i].GetName());
                equipsF[bag.equipList[i].GetEquipPos()] = bag.equipList[i];
            }
        }

    }

    /// <summary>
    /// 切换套装 和时装
    /// </summary>
    public void ChangeEquipOrFasion()
    {
        // Slot 0 being empty is taken to mean there is no fashion; a tip text chosen by role is
        // shown and the flag stays as it was.
        if (equipsF[0] == null)
        {
            if (GetRoleInfo().GetRoleId() == GameConfig.MAN_PLAYER)
            {
                TipTools.ShowTip ("尚未获得时装，充值VIP15赠送时装齐天大圣套！", 2);
            } else
            {
                TipTools.ShowTip ("尚未获得时装，充值VIP15赠送时装雅典娜套装！", 2);
            }
            return;
        }

        useFashion = !useFashion;
    }


    /// <summary>
    /// Unlike Equip, the slot is the given index rather than the item's position, and it is written
    /// into the active set.
    /// </summary>
    public void TryEquip(int index, ItemInfo inf)
    {
        GetCurrentEquips()[index] = inf;
        UpdateEquipPro();
    }

    public FightInfo GetFight()
    {
        return fight;
    }

    public void UpdateEquipPro()
    {
        // Both totals start fresh, so removed items and broken suits drop out; the fashion set is
        // never included.
        equipPro = new BaseProperty();
        tempSuitArray = new int[100];
        for (int i = 0; i < GetCurrentEquips().Length; i++)
        {
            if (GetCurrentEquips()[i] != null)
            {
                equipPro.AddPros(new BaseProperty(GetCurrentEquips()[i].GetProperty(), false));
                // Each equipped piece adds its own property and one count under its suit id.
                tempSuitArray[GetCurrentEquips() [i].GetSuitID()] ++; 
            }
        }
        //套装属性计算
        for (int i = 0; i < tempSuitArray.Length; i++)
        {
            // Suit bonuses are cumulative tiers: with 5 pieces of one suit, j runs 3, 4, 5 and
            // adds the first three bonus pairs; counts above 6 add nothing beyond the fourth pair.
            if (tempSuitArray[i] >= 3)
            {
                for (int j = 3; j <= tempSuitArray[i]; j++)
                {
                    switch (j)
                    {
                        case 3:
                            BaseProperty bp = new BaseProperty(GameDB.GetSuitConfig(i).AttID1, GameDB.GetSuitConfig(i).AttValue1);;
                            equipPro.AddPros(bp);
                            break;
                        case 4:
                            bp = new BaseProperty(GameDB.GetSuitConfig(i).AttID2, GameDB.GetSuitConfig(i).AttValue2);
                            equipPro.AddPros(bp);
                            break;
                        case 5:
                            bp = new BaseProperty(GameDB.GetSuitConfig(i).AttID3, GameDB.GetSuitConfig(i).AttValue3); ;
                            equipPro.AddPros(bp);
                            break;
                        case 6:
                            bp = new BaseProperty(GameDB.GetSuitConfig(i).AttID4, GameDB.GetSuitConfig(i).AttValue4); ;
                            equipPro.AddPros(bp);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 开启战斗
    /// </summary>
    /// <param name="callback"></param>
    public void StartFightSys(Action<bool> callback)
    {
        // The callback is stored before the fight starts so UpdateFightTime can find it when the
        // fight ends.
        fightCallback = callback;
        fight.Start(UpdateFightTime);
        // HP, MP and the four multipliers are read before ResetCurrentPro and written back after
        // it, so they survive the reset.
        int hpBak = rinfo.GetCurrentPro().GetHp(false);
        int mpBak = rinfo.GetCurrentPro().GetMp(false);

        float hpMultBak = rinfo.GetCurrentPro().GetHpMult();
        float mpMultBak = rinfo.GetCurrentPro().GetMpMult();
        float atkMultBak = rinfo.GetCurrentPro().GetAtkMult();
        float defMultBak = rinfo.GetCurrentPro().GetDefMult();

        rinfo.ResetCurrentPro();
        rinfo.GetCurrentPro().SetHp(hpBak);
        rinfo.GetCurrentPro().SetMp(mpBak);
        
        rinfo.GetCurrentPro().SetHpMult(hpMultBak);
        rinfo.GetCurrentPro().SetMpMult(mpMultBak);
        rinfo.GetCurrentPro().SetAtkMult(atkMultBak);
        rinfo.GetCurrentPro().SetDefMult(defMultBak);
        
        // The fight's own HP and MP are added only after the restore, so the addition is not lost
        // to the reset.
        rinfo.AddHp(fight.GetCurrentPro().GetHp(false));
        rinfo.AddMp(fight.GetCurrentPro().GetMp(false));
    }

    /// <summary>
    /// 更新战斗时间
    /// </summary>
    private void UpdateFightTime(float time, bool isEnd)
    {
        // Intermediate ticks are ignored, and only the end tick reports and stops.
        if (isEnd)
        {
            if (fightCallback != null)
            {
                // The callback runs before Stop, so it sees the role's state before the reset.
                fightCallback(isEnd);
            }
            Stop();
        }
    }

    /// <summary>
    /// 停止战斗
    /// </summary>
    public void Stop()
    {
        // The fight's current property is reset first, then the role's current property is reset
        // with the same save-and-restore of HP, MP and multipliers as in StartFightSys.
        fight.ResetCurrentPro();
        int hp = rinfo.GetCurrentPro().GetHp(false);
        int mp = rinfo.GetCurrentPro().GetMp(false);
        float hpMult = rinfo.GetCurrentPro().GetHpMult();
        float mpMult = rinfo.GetCurrentPro().GetMpMult();
        float atkMult = rinfo.GetCurrentPro().GetAtkMult();
        float defMult = rinfo.GetCurrentPro().GetDefMult();
        rinfo.ResetCurrentPro();
        
        rinfo.GetCurrentPro().SetHpMult(hpMult);
        rinfo.GetCurrentPro().SetMpMult(mpMult);
        rinfo.GetCurrentPro().SetAtkMult(atkMult);
        rinfo.GetCurrentPro().SetDefMult(defMult);
        rinfo.GetCurrentPro().SetHp(hp);
        rinfo.GetCurrentPro().SetMp(mp);
    }

    public void AddWorldBossPor(float f)
    {

    }

    public BaseProperty GetMercenaryAddPro()
    {
        return mercenaryAddPro;
    }



    public void UpdateRoleSkillPro()
    {
        // Both totals are rebuilt from scratch, so this must be called again after any skill
        // changes state; the Attach getters read the cached skillPro.
        skillPro = new BaseProperty();
        mercenaryAddPro = new BaseProperty();
        for (int i = 0; i < skillList.Count; i++)
        {
            // Only active skills count; PASSIVE_SKILL feeds the role and PASSIVE_SKILL_MERCENA
            // feeds the mercenary total.
            if (skillList[i].IsActive() 
                && skillList[i].GetType() == SkillType.PASSIVE_SKILL)
            {
                skillPro.AddPros(skillList[i].GetProperty());
            }
            if (skillList[i].IsActive()
               && skillList[i].GetType() == SkillType.PASSIVE_SKILL_MERCENA)
            {
                mercenaryAddPro.AddPros(skillList[i].GetProperty());
            }
        }
    }


    private BaseProperty GetRoleProperty()
    {
        return rinfo.GetProperty();
    }

    /// <summary>
    /// 获取角色现有功法
    /// </summary>
    /// <returns></returns>
    public ExerciseInfo GetCurrentExeciseInfo()
    {
        return rinfo.GetExerciseInfo();
    }



    /// <summary>
    /// Maps the current level to a title string through LevelToTitle.
    /// </summary>
    public string GetLvString()
    {
        string outString = LevelToTitle(GetLv());
        return outString;
    }

    public string LevelToTitle(int level)
    {
        string outString = "";
        // The title comes from GameDB's table for the given level.
        outString = GameDB.GetRoleTitle(level);
        return outString;
    }
    
    public float GetMaxHpMult()
    {
        // Multipliers start at 1 and add the role, equipment and current exercise bonuses, so 0.1,
        // 0.05 and 0.05 give 1.2.
        float outMax = 1f;
        outMax += GetRoleProperty().GetHpMult();
        outMax += equipPro.GetHpMult();
        // The current exercise must not be null, because its property is dereferenced here and in
        // every Attach getter.
        outMax += GetCurrentExeciseInfo().GetProperty().GetHpMult();
        return outMax;
    }

    public float GetMaxMpMult()
    {
        float outMax = 1f;
        outMax += GetRoleProperty().GetMpMult();
        outMax += equipPro.GetMpMult();
        outMax += GetCurrentExeciseInfo().GetProperty().GetMpMult();
        return outMax;
    }

    public float GetMaxAtkMult()
    {
        float outMax = 1f;
        outMax += GetRoleProperty().GetAtkMult();
        outMax += equipPro.GetAtkMult();
        outMax += GetCurrentExeciseInfo().GetProperty().GetAtkMult();

        return outMax;
    }

    public float GetMaxDefMult()
    {
        float outMax = 1f;
        outMax += GetRoleProperty().GetDefMult();
        outMax += equipPro.GetDefMult();
        outMax += GetCurrentExeciseInfo().GetProperty().GetDefMult();
        return outMax;
    }

    public int GetAttachHp()
    {
        // Attach values are flat additions from three sources: the current exercise, the fight's
        // current property and passive skills.
        int outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetHp(false);
        outValue += fight.GetCurrentPro().GetHp(false);
        outValue += skillPro.GetHp(false);
        return outValue;
    }

    public int GetAttachMp()
    {
        int outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetMp(false);
        outValue += fight.GetCurrentPro().GetMp(false);
        outValue += skillPro.GetMp(false);
        return outValue;
    }

    public int GetAttachAtk()
    {
        int outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetAtk(false);
        outValue += fight.GetCurrentPro().GetAtk(false);
        outValue += skillPro.GetAtk(false);
        return outValue;
    }

    public int GetAttachDef()
    {
        int outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetDef(false);
        outValue += fight.GetCurrentPro().GetDef(false);
        outValue += skillPro.GetDef(false);
        return outValue;
    }

    public float GetAttachCrit()
    {
        float outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetCrit();
        outValue += fight.GetCurrentPro().GetCrit();
        outValue += skillPro.GetCrit();
        return outValue;
    }

    public float GetAttachCritOdds()
    {
        float outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetCritOdds();
        outValue += fight.GetCurrentPro().GetCritOdds();
        outValue += skillPro.GetCritOdds();
        return outValue;
    }

    public float GetAttachVertigo()
    {
        float outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetVertigo();
        outValue += fight.GetCurrentPro().GetVertigo();
        outValue += skillPro.GetVertigo();
        return outValue;
    }
    public float GetAttachSpeed()
    {
        float outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetSpeed(false);
        outValue += fight.GetCurrentPro().GetSpeed(false);
        outValue += skillPro.GetSpeed(false);
        return outValue;
    }

    public float GetAttachRehp()
    {
        float outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetReHp();
        outValue += fight.GetCurrentPro().GetReHp();
        outValue += skillPro.GetReHp();
        return outValue;
    }

    public float GetAttachRemp()
    {
        float outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetReMp();
        outValue += fight.GetCurrentPro().GetReMp();
        outValue += skillPro.GetReMp();
        return outValue;
    }

    public float GetAttachVampire()
    {
        float outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetVampire();
        outValue += fight.GetCurrentPro().GetVampire();
        outValue += skillPro.GetVampire();
        return outValue;
    }

    public float GetAttachVertigoTime()
    {
        float outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetVertigoTime(false);
        outValue += fight.GetCurrentPro().GetVertigoTime(false);
        outValue += skillPro.GetVertigoTime(false);
        return outValue;
    }

    public float GetAttachAccuracy()
    {
        float outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetAccuracy();
        outValue += fight.GetCurrentPro().GetAccuracy();
        outValue += skillPro.GetAccuracy();
        return outValue;
    }

    public float GetAttachDodge()
    {
        float outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetDodge();
        outValue += fight.GetCurrentPro().GetDodge();
        outValue += skillPro.GetDodge();
        return outValue;
    }

    public float GetAttachBlock()
    {
        float outValue = 0;
        outValue += GetCurrentExeciseInfo().GetProperty().GetBlock();
        outValue += fight.GetCurrentPro().GetBlock();
        outValue += skillPro.GetBlock();
        return outValue;
    }

    public int GetAttachEarth()
    {
        // Elemental attach values come only from the current exercise, without the fight or skill
        // totals.
        int out1 = 0;
        out1 += GetCurrentExeciseInfo().GetProperty().GetEarth();
        return out1;
    }

    public int GetAttachWind()
    {
        int out1 = 0;
        out1 += GetCurrentExeciseInfo().GetProperty().GetWind();
        return out1;
    }

    public int GetAttachWater()
    {
        int out1 = 0;
        out1 += GetCurrentExeciseInfo().GetProperty().GetWater();
        return out1;
    }

    public int GetAttachFire()
    {
        int out1 = 0;
        out1 += GetCurrentExeciseInfo().GetProperty().GetFire();
        return out1;
    }

    public int GetAttachThunder()
    {
        int out1 = 0;
        out1 += GetCurrentExeciseInfo().GetProperty().GetThunder();
        return out1;
    }

    public int GetAttachLight()
    {
        int out1 = 0;
        out1 += GetCurrentExeciseInfo().GetProperty().GetLight();
        return out1;
    }

    public int GetAttachDark()
    {
        int out1 = 0;
        out1 += GetCurrentExeciseInfo().GetProperty().GetDark();
        return out1;
    }

    public int GetBaseHp()
    {
        // Base values add the role's own property to equipment; equipment is read with true as the
        // flag, and the role's property with false.
        int outValue = 0;
        outValue += GetRoleProperty().GetHp(false);
        outValue += equipPro.GetHp(true);
        return outValue;
    }

    public int GetBaseMp()
    {
        int outValue = 0;
        outValue += GetRoleProperty().GetMp(false);
        outValue += equipPro.GetMp(true);
        return outValue;
    }

    public int GetBaseAtk()
    {
        int outValue = 0;
        outValue += GetRoleProperty().GetAtk(false);
        outValue += equipPro.GetAtk(true);
        return outValue;
    }

    public int GetBaseDef()
    {
        int outValue = 0;
        outValue += GetRoleProperty().GetDef(false);
        outValue += equipPro.GetDef(true);
        return outValue;
    }

    public float GetBaseCrit()
    {
        float outValue = 0;
        outValue += GetRoleProperty().GetCrit();
        outValue += equipPro.GetCrit();
        return outValue;
    }

    public float GetBaseCritOdds()
    {
        float outValue = 0;
        outValue += GetRoleProperty().GetCritOdds();
        outValue += equipPro.GetCritOdds();
        return outValue;
    }

    public float GetBaseVertigo()
    {
        float outValue = 0;
        outValue += GetRoleProperty().GetVertigo();
        outValue += equipPro.GetVertigo();
        return outValue;
    }

    public float GetBaseVertigoTime()
    {
        float outValue = 0;
        outValue += GetRoleProperty().GetVertigoTime(false);
        outValue += equipPro.GetVertigoTime(true);
        return outValue;
    }

    public float GetBaseAccuracy()
    {
        float outValue = 0;
        outValue += GetRoleProperty().GetAccuracy();
        outValue += equipPro.GetAccuracy();
        return outValue;
    }

    public float GetBaseSpeed()
    {
        float outValue = 0;
        outValue += GetRoleProperty().GetSpeed(false);
        outValue += equipPro.GetSpeed(true);
        return outValue;
    }

    public float GetBaseRehp()
    {
        float outValue = 0;
        outValue += GetRoleProperty().GetReHp();
        outValue += equipPro.GetReHp();
        return outValue;
    }

    public float GetBaseReMp()
    {
        float outValue = 0;
        outValue += GetRoleProperty().GetReMp();
        outValue += equipPro.GetReMp();
        return outValue;
    }

    public float GetBasevampire()
    {
        float outValue = 0;
        outValue += GetRoleProperty().GetVampire();
        outValue += equipPro.GetVampire();
        return outValue;
    }

    public float GetBaseDodge()
    {
        float outValue = 0;
        outValue += GetRoleProperty().GetDodge();
        outValue += equipPro.GetDodge();
        return outValue;
    }

    public float GetBaseBlock()
    {
        float outValue = 0;
        outValue += GetRoleProperty().GetBlock();
        outValue += equipPro.GetBlock();
        return outValue;
    }

    private float GetBaseHpMult()
    {
        float out1 = 0;
        out1 += GetRoleProperty().GetHpMult();
        out1 += equipPro.GetHpMult();
        return out1;
    }

    private float GetBaseMpMult()
    {
        float out1 = 0;
        out1 += GetRoleProperty().GetMpMult();
        out1 += equipPro.GetMpMult();
        return out1;
    }

    private float GetBaseAtkpMult()
    {
        float out1 = 0;
        out1 += GetRoleProperty().GetAtkMult();
        out1 += equipPro.GetAtkMult();
        return out1;
    }

    private float GetBaseDefMult()
    {
        float out1 = 0;
        out1 += GetRoleProperty().GetDefMult();
        out1 += equipPro.GetDefMult();
        return out1;
    }


    public int GetBaseEarth()
    {
        int outValue = 0;
        outValue += GetRoleProperty().GetEarth();
        outValue += equipPro.GetEarth();
        return outValue;
    }

    public int GetBaseWind()
    {
        int outValue = 0;
        outValue += GetRoleProperty().GetWind();
        outValue += equipPro.GetWind();
        return outValue;
    }

    public int GetBaseWater()
    {
        int outValue = 0;
        outValue += GetRoleProperty().GetWater();
        outValue += equipPro.GetWater();
        return outValue;
    }

    public int GetBaseFire()
    {
        int outValue = 0;
        outValue += GetRoleProperty().GetFire();
        outValue += equipPro.GetFire();
        return outValue;
    }

    public int GetBaseThunder()
    {
        int outValue = 0;
        outValue += GetRoleProperty().GetThunder();
        outValue += equipPro.GetThunder();
        return outValue;
    }

    public int GetBaseLight()
    {
        int outValue = 0;
        outValue += GetRoleProperty().GetLight();
        outValue += equipPro.GetLight();
        return outValue;
    }

    public int GetBaseDark()
    {
        int outValue = 0;
        outValue += GetRoleProperty().GetDark();
        outValue += equipPro.GetDark();
        return outValue;
    }

    public int GetMaxHp()
    {
        // The base is scaled and truncated, then the attach is added unscaled: base 1200 times
        // multiplier 1.2 is 1440, and with an attach of 300 the result is 1740.
        int outValue = (int)(GetBaseHp() * GetMaxHpMult()) + GetAttachHp();
        return outValue;
    }

    public int GetMaxMp()
    {
        int outValue = (int)(GetBaseMp() * GetMaxMpMult()) + GetAttachMp();
        return outValue;
    }

    public int GetMaxAtk()
    {
        int outValue = (int)(GetBaseAtk() * GetMaxAtkMult()) + GetAttachAtk();
        return outValue;
    }

    public int GetMaxDef()
    {
        int outValue = (int)(GetBaseDef() * GetMaxDefMult()) + GetAttachDef();
        return outValue;
    }

    public float GetMaxCrit()
    {
        // Non-core stats are plain sums of base and attach, with no multiplier.
        float outValue = GetBaseCrit()
                         + GetAttachCrit();
        return outValue;
    }

    public float GetMaxCritOdds()
    {
        float outValue = GetBaseCritOdds()
                         + GetAttachCritOdds();
        return outValue;
    }

    public float GetMaxAccuracy()
    {
        float outValue = GetBaseAccuracy()
                         + GetAttachAccuracy();
        return outValue;
    }

    public float GetMaxDodge()
    {
        float outValue = GetBaseDodge()
                         + GetAttachDodge();
        return outValue;
    }

    public float GetMaxSpeed()
    {
        float outValue = GetBaseSpeed()
                         + GetAttachSpeed();
        return outValue;
    }

    public float GetMaxReHp()
    {
        float outValue = GetBaseRehp()
                        + GetAttachRehp();
        return outValue;
    }

    public float GetMaxReMp()
    {
        float outValue = GetBaseReMp()
                        + GetAttachRemp();
        return outValue;
    }

    public float GetMaxVampire()
    {
        float outValue = GetBasevampire()
                          + GetAttachVampire();
        return outValue;
    }

    public float GetMaxVertigo()
    {
        float outValue = GetBaseVertigo()
                          + GetAttachVertigo();
        return outValue;
    }

    public float GetMaxVertigoTime()
    {
        float outValue = GetBaseVertigoTime()
                          + GetAttachVertigoTime();
        return outValue;
    }

    public float GetMaxBlock()
    {
        float outValue = GetBaseBlock()
                          + GetAttachBlock();
        return outValue;
    }

    public int GetMaxEarth()
    {
        // Elemental maximums add the role and equipment values to the current exercise's value.
        int outValue = GetBaseEarth()
                          + GetAttachEarth();
        return outValue;
    }

    public int GetMaxWind()
    {
        int outValue = GetBaseWind()
                          + GetAttachWind();
        return outValue;
    }

    public int GetMaxWater()
    {
        int outValue = GetBaseWater()
                          + GetAttachWater();
        return outValue;
    }

    public int GetMaxFire()
    {
        int outValue = GetBaseFire()
                          + GetAttachFire();
        return outValue;
    }

    public int GetMaxThunder()
    {
        int outValue = GetBaseThunder()
                          + GetAttachThunder();
        return outValue;
    }

    public int GetMaxLight()
    {
        int outValue = GetBaseLight()
                          + GetAttachLight();
        return outValue;
    }

    public int GetMaxDark()
    {
        int outValue = GetBaseDark()
                          + GetAttachDark();
        return outValue;
    }

    /// <summary>
    /// 将服务器配置的道具ID变为本地ID
    /// </summary>
    /// <param name="itemID"></param>
    /// <param name="roleID"></param>
    /// <returns></returns>
    private int ChangeEquipID(int itemID, int roleID)
    {
        if (itemID >= 1012 && itemID <= 1015)
        {
            return itemID;
        }
        if (itemID == 0)
        {
            return itemID;
        }


        ItemInfo info = new ItemInfo(itemID);
        bool isMale = (roleID == GameConfig.MAN_PLAYER);
        int outID = itemID;
        if (info.GetItemType() == ItemType.EQUIP)
        {
            if (isMale && info.GetId() >= 1078)
            {
                outID = itemID - 78;
            }
            else if (!isMale && info.GetId() < 1078)
            {
                outID = itemID + 78;
            }
        }
        // EQUIP_CHIP follows the same 78 shift around 2078, so 2000 becomes 2078 for a non-male
        // role; any other item type keeps its id.
        if (info.GetItemType() == ItemType.EQUIP_CHIP)
        {
            if (isMale && info.GetId() >= 2078)
            {
                outID = itemID - 78;
            }
            else if (!isMale && info.GetId() < 2078)
            {
                outID = itemID + 78;
            }
        }
        return outID;
    }
}
