/*
 * Drives the equipment strengthening panel for one item. Init stores the item and its callbacks,
 * clears the luckCount and perCount selections and calls Refresh, which redraws the current and
 * next previews, the three material slots and the success odds. Touches arrive through
 * procTouchUp. A single strengthen runs Strengthen once, while the one-key path loops
 * Strengthen(true) with a Refresh before each attempt and collects every outcome in strengthenDesc
 * for the end panel. Strengthen clears both selections after every attempt that consumes
 * materials, so Refresh(true) has to run again before the next attempt to select materials again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EquipStrengthen : ButtonInterface
{
	public UILabel upgradeOdds;
    public UISprite upgradeFill;
    
    public UIShowItemInfo current;
    public UIShowItemInfo next;
    
    public EquipmentItem mainItem;
    public EquipmentItem strengthItem;
    public EquipmentItem luckyItem;
    public EquipmentItem preItem;
    

    public UILabel NeedLabel;

	public Transform EquipmentBtn;
	public UISprite LuckAddBtn;
	public UISprite PerAddBtn;
	public GameObject StrengthAddBtn;
	public GameObject Line1;
	public GameObject Line2;
	public GameObject Line3;

	public StrengthenEndPanel StrengthenEnd;

	public UILabel LevelLabel;

	bool isGuide = false;

	/// <summary>
	/// Lucky-slot items chosen for the next attempt; each adds 0.15 to the success rate. Refresh
	/// and the touch handler keep it at 0 or 1, and Strengthen lowers it to the bag count before
	/// consuming.
	/// </summary>
	int luckCount;
	/// <summary>
	/// Per-slot items chosen for the next attempt. They do not change the odds. On a failed attempt
	/// at a degrading level, the item loses a level only when this count is 0.
	/// </summary>
	int perCount;
	/// <summary>
	/// Collects colour-tagged result lines across attempts; OneKeyStrengthen clears it and hands it
	/// to StrengthenEnd.
	/// </summary>
	string strengthenDesc;
    /// <summary>
    /// Both selections are cleared so choices made for a previous item do not carry over;
    /// Refresh(true) may then select one of each again.
    /// </summary>
    public void Init(ItemInfo inf,Action<ItemInfo> back,Action refCall)
    {
		OpenNoviceGuide ();
		luckCount = 0;
		perCount = 0;
		refreshCallback = refCall;
		info = inf;
		backAction = back;
		Refresh (true);
    }
    
    
    
    /// <summary>
    /// With isAuto true, Refresh selects one lucky item and one per item when the bag holds them
    /// and the rate is below 0.7. The lucky and per slot taps pass false, so an item the player
    /// removed stays removed.
    /// </summary>
    void Refresh(bool isAuto = false)
    {
		current.Init(info);

        // The next-level preview is a new ItemInfo built from the id and rarity and raised by the
        // current level, so the preview does not act on info.
        ItemInfo temp = new ItemInfo(info.GetId(), 1, 1,info.GetRare());
		temp.TempAddLv( info.GetLv());
		next.Init(temp);

        mainItem.Init(info,0,0,false);

        // The material cost comes from the level config keyed by GetRealLv. A missing bag entry
        // becomes a zero-count placeholder, so the slot still renders and the enough check
        // compares against 0.
        int needCount = GameDB.GetEquLvConfig(info.GetRealLv()).ItemCount;
        ItemInfo strengthInfo = Singleton<PlayerData>.Instance.GetBag().GetEquipAdvItem((int)GameConfig.STRENGTH_ITEMID);
        if (strengthInfo == null)
        {
            strengthInfo = new ItemInfo((int)GameConfig.STRENGTH_ITEMID,0);

        }
        strengthItem.Init(strengthInfo,needCount,strengthInfo.GetNum(),true);

        NeedLabel.text = needCount.ToString();
        bool strengthIsEnough = strengthInfo.GetNum() >= needCount;

        // Line3 doubles as the enough-material flag: tapping strengthItem opens the acquisition
        // panel only while Line3 is inactive.
        Line3.SetActive(strengthIsEnough);
        GreyUIController.GetInstance().ChangeObjectsToGray(strengthItem.gameObject, !strengthIsEnough, GreyUIController.AtlasName.ItemIcon);

        ItemInfo luckyInfo = CreateLuckInfo();
        luckyItem.Init(luckyInfo, luckCount, luckyInfo.GetNum(), false);

        ItemInfo perInfo = CreatePerInfo();
        preItem.Init(perInfo, perCount, perInfo.GetNum(),false);

        float odds = GameDB.GetEquLvConfig(info.GetRealLv()).Rate;

        // The lucky check tests the base rate before the bonus is added, so an item selected here
        // already counts toward the odds shown. Example: Rate 0.5 with a lucky item owned gives
        // luckCount 1 and odds 0.65, shown as 65%.
        if (odds < 0.7f && luckCount < 1 && CreateLuckInfo().GetNum() > 0 && isAuto)
        {
            luckCount++;
        }
        odds += luckCount * 0.15f;
        if (odds > 1)
        {
            odds = 1;
        }

        // The per check runs after the bonus and sees the raised odds. Rate 0.6 plus one lucky
        // item gives 0.75, which is not below 0.7, so no per item is selected.
        if (odds < 0.7f && perCount < 1 && CreatePerInfo().GetNum() >0 && isAuto)
        {
            perCount++;
        }

        upgradeFill.fillAmount = odds;
        upgradeOdds.text = (odds * 100).ToString("f0") + "%";

        Line1.SetActive(luckCount > 0);
        GreyUIController.GetInstance().ChangeObjectsToGray(luckyItem.gameObject, luckCount < 1, GreyUIController.AtlasName.ItemIcon);

        Line2.SetActive(perCount > 0);
        GreyUIController.GetInstance().ChangeObjectsToGray(preItem.gameObject, perCount < 1, GreyUIController.AtlasName.ItemIcon);

        // A selected slot shows the minus sprite, which matches the remove-or-add toggle in
        // procTouchUp.
        LuckAddBtn.spriteName = luckCount > 0 ? "MinusBtn" : "AddBtn";
        PerAddBtn.spriteName = perCount > 0 ? "MinusBtn" : "AddBtn";

		// When the role-level cap blocks strengthening, the label names the role title GameDB
		// returns for the level found by GetStrengthLv.
		if (!CheckStrength ()) 
		{
			LevelLabel.gameObject.SetActive (true);
			LevelLabel.SetText ("{0}可强化",GameDB.GetRoleTitle (GetStrengthLv ()));
		} else {
			LevelLabel.gameObject.SetActive (false);
		}
    }

    /// <summary>
    /// Returns the bag entry, or a zero-count placeholder, so callers can read GetNum and GetNote
    /// without a null check; CreatePerInfo follows the same pattern.
    /// </summary>
    ItemInfo CreateLuckInfo()
    {
        ItemInfo info = Singleton<PlayerData>.Instance.GetBag().GetEquipAdvItem((int)GameConfig.LUCKY_ITEMID);
        if (info == null)
        {
            info = new ItemInfo((int)GameConfig.LUCKY_ITEMID, 0);
        }
        return info;
    }
    ItemInfo CreatePerInfo()
    {
        ItemInfo info =  Singleton<PlayerData>.Instance.GetBag().GetEquipAdvItem((int)GameConfig.PER_ITEMID);
        if (info == null)
        {
            info = new ItemInfo((int)GameConfig.PER_ITEMID, 0);
        }
        return info;
    }

    /// <summary>
    /// Handed to ClipPathway so that coming back from it reads the bag counts again and reruns the
    /// material selection.
    /// </summary>
    void GetClipBackAction()
    { 
        Refresh(true);
    }
    
   public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            // Single attempt. Strengthen saves by itself when not in one-key mode, Refresh(true)
            // selects again the materials Strengthen cleared, and backAction receives null.
            case "StrengthenBtn":
                Strengthen();
                Refresh(true);
                backAction(null);
                break;
            // Opens the acquisition panel only when materials are short; the strengthItemBtn case
            // below opens it in every case.
            case "strengthItem":
                if (!Line3.activeSelf)
                {
                    Debug.Log("获取途径");
                    GameObject obj  = PrefabManager.instance.CreateObject("ClipPathway", transform.parent);
                    ClipPathway gp = obj.GetComponent<ClipPathway>();
                    gp.Init(new ItemInfo((int)GameConfig.STRENGTH_ITEMID, 0), GetClipBackAction);
                }
                break;
            case "strengthItemBtn":
                Debug.Log("获取途径");
                GameObject obj1 = PrefabManager.instance.CreateObject("ClipPathway", transform.parent);
                ClipPathway gp1 = obj1.GetComponent<ClipPathway>();
                gp1.Init(new ItemInfo((int)GameConfig.STRENGTH_ITEMID, 0), GetClipBackAction);
                break;
            // Works as a toggle. A selected item is removed; with none in the bag the acquisition
            // panel opens; otherwise one item is selected. luckCount is already 0 by the time the
            // last branch is reached.
            case "luckyItem":
                if (luckCount > 0)
                {
                    luckCount--;
                    Refresh();
                }
                else if (CreateLuckInfo().GetNum() < 1)
                {
                    Debug.Log("获取途径");
                    GameObject obj2 = PrefabManager.instance.CreateObject("ClipPathway", transform.parent);
                    ClipPathway gp2 = obj2.GetComponent<ClipPathway>();
                    gp2.Init(CreateLuckInfo(), GetClipBackAction);
                }
                else if (CreateLuckInfo().GetNum() > 0 && luckCount == 0)
                {
                    luckCount++;
                    Refresh();
                }

                break;

            // Same toggle as luckyItem, for the per slot.
            case "perItem":
                if (perCount > 0)
                {
                    perCount--;
                    Refresh();
                }
                else if (CreatePerInfo().GetNum() < 1)
                {
                    Debug.Log("获取途径");
                    GameObject obj2 = PrefabManager.instance.CreateObject("ClipPathway", transform.parent);
                    ClipPathway gp2 = obj2.GetComponent<ClipPathway>();
                    gp2.Init(CreatePerInfo(), GetClipBackAction);
                }
                else if (CreatePerInfo().GetNum() > 0 && perCount == 0)
                {
                    perCount++;
                    Refresh();
                }
                break;
            case "StrengthenCancelBtn":
                    if (backAction != null)
                    {
                        backAction(info);
                    }
                break;
            // Below level 10 the one-key run starts at once. From level 10 on, it first reports
            // the role-level cap or the maximum level, mirroring the first two guards in
            // Strengthen. Otherwise it hands OneKeyStrengthen to a ShowDailog confirmation.
            case "OneKeyStrengthenBtn":
                if (mainItem.GetInfo().GetLv() < 10)
                {
                    OneKeyStrengthen();
                }
                else if (!CheckStrength ())
                {
                    TipTools.ShowTip(string.Format (Singleton<TextTool>.Instance.LanguageForNGUI("装备等级最高不能超过人物等级上限，{0}可强化。"),GameDB.GetRoleTitle (GetStrengthLv ())), 1f);
                }
                else if (mainItem.GetInfo().GetLv() == (int)GameConfig.MAX_ITEM_LV)
                {
                    TipTools.ShowTip("已达到最高等级。", 1f);
                }
                else
                {
                    TipTools.ShowDailog (
                        "等级达到10级，可以进阶！\n继续强化，进阶前可持续增加属性，最高可以强化到15级，进阶后增加数值消失！", 
                        true,
                        this.OneKeyStrengthen,
                        ShowDailogBack,
                        null,true
                    );
                }
                Debug.Log("一键强化");
                break;
          // After the result panel closes, an item at exactly level 10 shows the advance notice.
          case "StrengthenEndBtn":
                StrengthenEnd.gameObject.SetActive(false);
                if (mainItem.GetInfo().GetLv() == 10)
                {
                    TipTools.ShowDailog
                        (
                        "等级达到10级，可以进阶！\n继续强化，进阶前可持续增加属性，最高可以强化到15级，进阶后增加数值消失！",
                        true,null,null,ShowDailogBack,true
                        );
                }
                break;
            case "luckyItemBtn":
                TipTools.ShowTip(CreateLuckInfo().GetNote(), 2f);
                break;
            case "perItemBtn":
                TipTools.ShowTip(CreatePerInfo().GetNote(), 2f);
                break;
            case "strengthBtn":
                TipTools.ShowTip((new ItemInfo((int)GameConfig.STRENGTH_ITEMID, 0)).GetNote(), 2f);
                break;
        }
    }

    /// <summary>
    /// Repeats attempts until Strengthen returns false. That happens on the role-level cap, the
    /// maximum level, a success that lands on level 10, or a failed CheckAllowStrength; failed
    /// rolls return true and keep the loop going. The equipment is saved once at the end instead of
    /// after each attempt.
    /// </summary>
    void OneKeyStrengthen() 
    {
        strengthenDesc = "";
        Refresh (true);
        while (Strengthen (true)	) 
		{
			Refresh (true);
		}
        Refresh(true);
		StrengthenEnd.gameObject.SetActive(true);
		StrengthenEnd.Init(mainItem.GetInfo(),strengthenDesc);
		Singleton<BatNet>.Instance.SaveEquip ();
    }
	/// <summary>
	/// Returns false once the equipment level reaches the cap set by the role level. Above role
	/// level 10, or with equipment above 10, the cap is 10 + 2 × (role level − 10): role level 12
	/// gives 14, so level 13 passes and 14 does not. Otherwise the equipment level must stay below
	/// the role level, so role level 7 stops it at 7.
	/// </summary>
	bool CheckStrength ()
	{
		if ((Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetLv () > 10 )|| (mainItem.GetInfo().GetEquipLv () > 10))
		{
			if ((mainItem.GetInfo().GetEquipLv () >= 10 + 2 * (Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetLv () - 10))) 
		    {
				return false;
			}
		} 
		else if (mainItem.GetInfo().GetEquipLv () >= Singleton<PlayerData>.Instance.selfData.GetRoleInfo ().GetLv ()) 
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// Finds the lowest role level at which the cap check would pass, by raising i from 1 until the
	/// equipment level falls below the cap for i. Example: level 13 stays at or above the cap
	/// through i = 11 (cap 12) and falls below at i = 12 (cap 14), so 12 is returned; an item at
	/// level 5 returns 6.
	/// </summary>
	int GetStrengthLv()
	{
		bool b = true;
		int i = 0;
		while (b) 
		{
			i++;
			if ((i > 10 )|| (mainItem.GetInfo().GetEquipLv () > 10))
			{
				if ((mainItem.GetInfo().GetEquipLv () >= 10 + 2 * (i - 10))) 
				{
					b = true;
				}
				else
				{
					b = false;
				}
			} 
			else if (mainItem.GetInfo().GetLv () >= i) 
			{
				b = true;
			}
			else
			{
				b = false;
			}
		}
		return i;
	}
    /// <summary>
    /// Makes one attempt and returns whether a one-key run should continue.
    /// </summary>
    bool Strengthen(bool isOneKey = false)
    {
		bool ret = false;
		// Both guards return before anything is consumed and add the reason to strengthenDesc, so
		// the one-key summary shows why the run stopped.
		if (!CheckStrength())
		{
			TipTools.ShowTip(string.Format (Singleton<TextTool>.Instance.LanguageForNGUI("装备等级最高不能超过人物等级上限，{0}可强化。"),GameDB.GetRoleTitle (GetStrengthLv ())), 1f);
			strengthenDesc += string.Format (Singleton<TextTool>.Instance.LanguageForNGUI("[FFF30A]装备等级最高不能超过人物等级上限，{0}可强化。[-]"),GameDB.GetRoleTitle (GetStrengthLv ()));
			return ret;
		}
		else if (mainItem.GetInfo().GetLv() == (int)GameConfig.MAX_ITEM_LV)
        {
            TipTools.ShowTip("已达到最高等级。",1f);
			strengthenDesc += Singleton<TextTool>.Instance.LanguageForNGUI("[FFF30A]已强化到满级[-]");
			return ret;
        }

        if (mainItem.GetInfo().CheckAllowStrength())
        {
            // Materials are taken before the roll, so they are spent on success and on failure
            // alike. The selections are lowered to the bag counts first, so no more is consumed
            // than is owned.
            Singleton<PlayerData>.Instance.GetBag().UseEquipAdvItem((int)GameConfig.STRENGTH_ITEMID, GameDB.GetEquLvConfig(mainItem.GetInfo().GetRealLv()).ItemCount);

            if (luckCount > CreateLuckInfo().GetNum())
            {
                luckCount = CreateLuckInfo().GetNum();
            }
            if (luckCount > 0)
            {
                Singleton<PlayerData>.Instance.GetBag().UseEquipAdvItem((int)GameConfig.LUCKY_ITEMID, luckCount);
            }
            if (perCount > CreatePerInfo().GetNum())
            {
                perCount = CreatePerInfo().GetNum();
            }

            if (perCount > 0)
            {
                Singleton<PlayerData>.Instance.GetBag().UseEquipAdvItem((int)GameConfig.PER_ITEMID, perCount);
            }
            
            


            // The odds use the same config rate, lucky bonus and cap as Refresh, so the percentage
            // shown matches the roll.
            float odds = GameDB.GetEquLvConfig(mainItem.GetInfo().GetRealLv()).Rate;
            odds += luckCount * 0.15f;
            if (odds > 1)
            {
                odds = 1;
            }
                bool b = false;
                if ( odds >= 1){
                    b = true;
               }else{
                    // The int overload of Random.Range excludes its maximum, giving one of 101
                    // whole numbers from 0 to 100. With odds 0.65, the values 0 to 64 succeed,
                    // which is 65 of 101.
                    float random = UnityEngine.Random.Range(0, 101);
                if (random < odds * 100)
                {
                    b = true;
                }
            }
               
           if (b)
            {
                // The message is built before AddLv, so GetLv()+1 names the level being reached.
                strengthenDesc += string.Format (Singleton<TextTool>.Instance.LanguageForNGUI("[01CDEF]成功强化到{0}级，消耗强化符{1}，吉星符{2}, 完璧符{3}[-]\n"),
                    mainItem.GetInfo().GetLv() + 1,GameDB.GetEquLvConfig(mainItem.GetInfo().GetRealLv()).ItemCount,luckCount,perCount);

                luckCount = 0;
                perCount = 0;
                this.mainItem.GetInfo().AddLv();
                Singleton<PlayerData>.Instance.AddTaskCondition(7, 1);
                if (!isOneKey)
                {
                    TipTools.ShowTip("强化成功", 1f);
                }
                
                ret = true;
                // Landing on exactly level 10 returns false, which ends a one-key run there; going
                // on past 10 needs the confirmation in procTouchUp.
                if (this.mainItem.GetInfo().GetLv() == 10)
                {
                    ret = false;
                    strengthenDesc += Singleton<TextTool>.Instance.LanguageForNGUI("[FFF30A]恭喜你！成功强化到10级[-]");
                    if (!isOneKey)
                    {
                        TipTools.ShowDailog
(
			"等级达到10级，可以进阶！\n继续强化，进阶前可持续增加属性，最高可以强化到15级，进阶后增加数值消失！",
		true,null,null,ShowDailogBack,true
);
                    }
                }
            }
            else
            {
                string strBuff = string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("[D40017]强化到{0}级失败，消耗强化符{1}，吉星符{2}, 完璧符{3}[-]\n"),
                    mainItem.GetInfo().GetLv() + 1, GameDB.GetEquLvConfig(mainItem.GetInfo().GetRealLv()).ItemCount, luckCount, perCount);
                AudioTools.instance.GetAudioManager().PlaySE("StrengthenLose", 0);

                // When the level config has isDegraded set to 1, a failure with no per item
                // selected and a level above 1 drops one level through UnLv; otherwise the level
                // is kept. Every failure returns true, so a one-key run keeps trying.
                if (GameDB.GetEquLvConfig(mainItem.GetInfo().GetRealLv()).isDegraded == 1)
                {
                    ret = true;
                    if (perCount == 0 && this.mainItem.GetInfo().GetLv () > 1)
                    {
						strBuff = string.Format (Singleton<TextTool>.Instance.LanguageForNGUI("[D40017]强化到{0}级失败，消耗强化符{1}，吉星符{2}, 完璧符{3}，降低一级[-]\n"),
                            mainItem.GetInfo().GetLv() + 1,GameDB.GetEquLvConfig(mainItem.GetInfo().GetRealLv()).ItemCount,luckCount,perCount);
                        this.mainItem.GetInfo().UnLv();
						if (!isOneKey)
						{
							TipTools.ShowTip (string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("强化失败{0}降低一级"), mainItem.GetInfo().GetName()), 1f);
						}
                    }
                    else
                    {
						if (!isOneKey)
						{
							TipTools.ShowTip("强化失败", 2f);
						}
                    }
                }
                else
                {
                    ret = true;
					if (!isOneKey)
					{
						TipTools.ShowTip("强化失败", 2f);
					}
                }
                strengthenDesc += strBuff;
            }
		
			// One-key runs skip this save and save once in OneKeyStrengthen.
			if (!isOneKey)
			{
				Singleton<BatNet>.Instance.SaveEquip ();
			}

            luckCount = 0;
            perCount = 0;

            // The guide is closed after every attempt that passed CheckAllowStrength, whether or
            // not the highlight was opened.
            EndNoviceGuide();
            refreshCallback();
        }
        else
        {
			// When CheckAllowStrength fails, nothing is consumed and ret stays false, which ends a
			// one-key run.
			AudioTools.instance.GetAudioManager().PlaySE("StrengthenLose",0);
			strengthenDesc += Singleton<TextTool>.Instance.LanguageForNGUI("[D40017]强化符不足，强化终止，请前往商店购买材料[-]");
			if (!isOneKey)
			{
				TipTools.ShowTip("强化符不足，请前往商店购买材料",1);
			}
        }
		return ret;
    }

    void ShowDailogBack ()
    {
    }
    #region 强化相关
    /// <summary>
    /// Set by Init. backAction receives null after a single strengthen and the item on cancel;
    /// refreshCallback runs after every consuming attempt.
    /// </summary>
    Action<ItemInfo> backAction;
    Action refreshCallback;
    private static Dictionary<string, int> hq = null;
    ItemInfo info;

    #endregion




    /// <summary>
    /// Highlights EquipmentBtn only while the player data reports that the strengthen guide is
    /// still needed.
    /// </summary>
    public void OpenNoviceGuide()
    {
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.EquipStrengthen))
        {
            isGuide = true;
            NoviceGuide.SetHightLight(EquipmentBtn, "点击强化，消耗强化符可提升强化等级，\n强化具有一定的成功率，添加吉星符可增加强化\n成功率，完璧符可保证强化失败不会掉级");
        }
    }

    public void EndNoviceGuide()
    {
        isGuide = false;
        NoviceGuide.ClearHightLight();
        NoviceGuide.NoviceGuideGameObject.SetActive(false);
        Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.EquipStrengthen);
    }
}
