/*
 * Holds one inventory entry as an id (gp), level (lv), count and rarity. Everything else is looked
 * up again in GameDB on each call: the item row for the id, and for equipment an equip row reached
 * through that item's Param. Most constructors end with UpdateProperty, which for equipment
 * rebuilds the stats and scales them by rarity and level bonuses. CheckAllowUpgradRare,
 * UpgradeRare and CheckAllowStrength read and spend materials from the PlayerData bag singleton,
 * and a rarity change also refreshes the player's equipment totals. Counts and flags are
 * ObscuredInt/ObscuredBool, so they are read through explicit casts.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemInfo : BaseInfo
{
	/// <summary>
	/// num is the stack count. rare is the rarity step and is expected to start at 1, because the
	/// rare-string lookups index with rare - 1 and GetRealLv counts from it.
	/// </summary>
	private ObscuredInt
		num,
		rare;
	/// <summary>
	/// itemToClip multiplies the GetPurchase price by 6. newItem marks an entry as new until
	/// ResetNewItem clears it.
	/// </summary>
	private ObscuredBool itemToClip = false, newItem;

	/// <summary>
	/// GetPurchase fills this lazily. Index 0 is 1 for gold or 0 for diamond, and index 1 is the
	/// amount. It is only built while null, so later count or itemToClip changes don't change it.
	/// </summary>
	private int[] purchase;

	/// <summary>
	/// Used for previews: the count stays 0, UpdateProperty isn't called, and rarity comes from the
	/// item row even for equipment.
	/// </summary>
	public ItemInfo(int id)
	{
		gp = id;
		lv = 1;
        rare = GetConfig().Rare;
    }
	
	public ItemInfo(int _id, int _lv, int _num, int _rare)
	{
		gp = _id;
		num = _num;
		newItem = false;
		lv = _lv;
		rare = _rare;
		
		UpdateProperty();
	}

    /// <summary>
    /// Equipment takes its starting rarity from the equip row and other items from the item row.
    /// Passing isUpdate false skips building property.
    /// </summary>
    public ItemInfo(int _id, int _num, bool newIt = false, bool isUpdate = true)
    {
		gp = _id;
		num = _num;
		newItem = newIt;
		lv = 1;
        if (GetItemType() == ItemType.EQUIP)
        {
            rare = GetEquipConfig().Rare;
        }
        else {

            rare = GetConfig().Rare;
        }

        if (isUpdate)
        {
            UpdateProperty();
        }
    }
	
	public ItemInfo(nItemData nd)
	{
		// A saved level of 0 is treated as level 1.
		gp = nd.id;
		num = nd.num;
		lv = nd.lv;
		if(lv == 0)
		{
			lv = 1;
		}
		newItem = nd.isNew;
		rare = nd.rare;
		
		UpdateProperty();
	}
	
	/// <summary>
	/// Mercenaries and their chips use Param. Equipment and exercise chips use the composed item's
	/// CompId, while whole equipment and exercises use their own id. For example, an equip chip
	/// with CompId 2001 gives Equip2001.
	/// </summary>
	public string GetItemIconName()
	{
		if (GetItemType() == ItemType.MERCENARY || GetItemType() == ItemType.MERCENARY_CHIP)
		{
			return "MercenaryIcon" + GetParam ();
		}
		else if (GetItemType() == ItemType.EQUIP_CHIP)
		{
			return "Equip" + GetCompId ();
		}
        else if (GetItemType() == ItemType.EQUIP)
        {
            return "Equip" + GetId();
        }
		else if(GetItemType() == ItemType.EXERCISE)
		{
			return "ExercisesIcon" + GetId();
		}
		else if(GetItemType() == ItemType.EXERCISE_CHIP)
		{
			return "ExercisesIcon" + GetCompId();
		}
		else
		{
			return "ItemIcon" + GetId ();
		}
	}
	
	/// <summary>
	/// Flattens rarity and level into one index, continuing where the previous rarity ended. With
	/// MAX_ITEM_LV = M, rare 3 and lv 5 give 2*M + 5.
	/// </summary>
	public int GetRealLv()
	{
		return ((int)rare - 1) * (int)GameConfig.MAX_ITEM_LV + (int)lv;
	}

    /// <summary>
    /// Same flattening with ALLOW_ADV_LV as the step size; CheckAllowStrength compares this against
    /// the role level.
    /// </summary>
    public int GetEquipLv()
    {
        return ((int)rare - 1) * (int)GameConfig.ALLOW_ADV_LV + (int)lv;
    }

    public override void UpdateProperty()
    {
		// Only equipment gets a property here; other table groups leave property untouched.
		if (GetTableIndex () == ItemTabelIndex.EQUIP)
		{
			property = new BaseProperty();
			property.AddPros (GetEquipConfig().GetPro1());
			property.AddPros (GetEquipConfig().GetPro2());
			property.AddPros (GetEquipConfig().GetPro3());
			property.AddPros (GetEquipConfig().GetPro4());

			// The scale is the sum of the rarity bonus and the level bonus: r 0.2 and l 0.05 give
			// SetScale(0.25). With rare 0, both bonuses stay 0.
			float r = 0;
			float l = 0;
			if ((int)rare > 0)
			{
				r = GameDB.GetEquAdvancedConfig((int)rare).AttributeAdds;
				// A real level of 0 skips the level-table lookup and adds no level bonus.
				if(GetRealLv() == 0)
				{
					l = 0;
				}
				else
				{
					l = GameDB.GetEquLvConfig (GetRealLv()).AttributeAdds;
				}
			}

			float adds = r + l;
			property.SetScale(adds);
		}
    }

    public override int GetMaxLv()
    {
		return (int)GameConfig.MAX_ITEM_LV;
    }

    public string GetRareString()
    {
		// The colour tag comes from the five bands of GetRealRareLv, while the text is indexed by
		// rare - 1.
		return "[" + Utils.rareColors[GetRealRareLv()] + "]" + Singleton<TextTool>.Instance.LanguageForNGUI (GameConfig.RARESTRING [(int)rare - 1]);
    }
	
	public string GetEquipRareString()
	{
		return "[" + Utils.rareColors[GetRealRareLv()] + "]" + GameConfig.EQUIP_ICON_RARESTRING[(int)rare - 1];
	}

	/// <summary>
	/// Any nonzero IsFashion value counts as fashion.
	/// </summary>
	public bool IsFashion()
	{
		if(GetEquipConfig().IsFashion == 0)
		{
			return false;
		}
		return true;
	}
	
	public int GetCompId()
	{
		return GetConfig().CompId;
	}
	
	private ItemConfig GetConfig()
	{
		return GameDB.GetItemConfig((int)gp);
	}
	
	public string GetName()
	{
		return Singleton<TextTool>.Instance.LanguageForNGUI (GetConfig().Name);
	}

    public string GetColorName()
    {
		// Wraps the name in NGUI colour markup, where [-] closes the colour.
		return "[" + GetRareColor() + "]" + GetName() + "[-]";
    }
	
	public string GetEquipColorName()
	{
		return "[" + GetRareColor() + "]" + GetName() + "  " + GetRareString() + Singleton<TextTool>.Instance.LanguageForNGUI ("阶") + "[-]";
	}
	
	public string GetNote()
	{
		return Singleton<TextTool>.Instance.LanguageForNGUI (GetConfig().Note);
	}
	
	public bool IsNewItem()
	{
		return newItem;
	}
	
	public void ResetNewItem()
	{
		if(newItem)
		{
			newItem = false;
		}
	}
	
	public void SetNewItem()
	{
		newItem = true;
	}
	
	public void SetItemToClip(bool value = true)
	{
		itemToClip = value;
	}
	
	public bool GetItemToClip()
	{		
		return itemToClip;
	}
	
	public int GetRare()
	{
		return (int)rare;
	}
	
	/// <summary>
	/// These four read the advancement row for the current rarity; UpgradeRare spends those amounts
	/// to move from rare to rare + 1.
	/// </summary>
	public int GetAdvancedId1()
	{
		return GameDB.GetEquAdvancedConfig(GetRare()).Item1ID;
	}
	
	public int GetAdvancedCount1()
	{
		return GameDB.GetEquAdvancedConfig(GetRare()).Item1Count;
	}
	
	public int GetAdvacnedId2()
	{
		return GameDB.GetEquAdvancedConfig(GetRare()).Item2ID;
	}
	
	public int GetAdvancedCount2()
	{
		return GameDB.GetEquAdvancedConfig(GetRare()).Item2Count;
	}
	
	public int GetNeedChipsCount()
	{
		// For example, rare 3 needs 30 chips.
		return (int)rare * 10;
	}
	
	public int GetAdvancedNeedChipsCount()
	{
		return GameDB.GetEquAdvancedConfig((int)rare).Chip;
	}
	
	/// <summary>
	/// Returns 10 plus the Chip cost of every advancement step below the current rarity. Rare 3
	/// gives 10 + Chip(1) + Chip(2), and rare 1 gives just 10.
	/// </summary>
	public int GetComposeNeedChipsCount()
	{
		int count = 10;
		
		for(int i = 1 ; i < (int)rare ; ++i)
		{
			count += GameDB.GetEquAdvancedConfig(i).Chip;
		}
		
		return count;
	}

	public int GetSuitRelated()
	{
		return GetSuitConfig().Related;
	}

	public int GetSuitID()
	{
		return GetEquipConfig().SuitID;
	}

	public SuitConfig GetSuitConfig()
	{
		return GameDB.GetSuitConfig(GetSuitID());
	}

	public string GetSuitName()
	{
		return GetSuitConfig().Name;
	}
	
	public ItemType GetItemType()
	{
		// Most branches in this class call this, and each call rereads the item row.
		return (ItemType)GetConfig().Type;
	}

	public EquipType GetEquipType()
	{
		return (EquipType)GetEquipConfig().TypeId;
	}

	public int GetEquipPos()
	{
		// TypeId is 1-based, so the slot index is TypeId - 1.
		return GetEquipConfig().TypeId - 1;
	}
	
	public int Match(ItemInfo inf)
	{
		if(inf.GetItemType() == ItemType.EQUIP_CHIP)
		{
			return 3;
		}
		else
		{
				int atk = inf.GetEquipConfig().AttID1;
				float temp1 = 1;
				
				float temp2 = 1;
				
				if(temp1 < temp2) return 1;
				if(temp1 > temp2) return 2;
				return 3;
		}
	}
	
	public int GetParam()
	{
		return GetConfig().Param;
	}
	
	public EquConfig GetEquipConfig()
	{
		// Equipment rows are keyed by the item row's Param, not by the item id.
		return GameDB.GetEquConfig(GetConfig().Param);
	}

    public void Add(int i)
    {
        num = (int)num + i;
    }

    public void Del(int i)
    {
        num = (int)num - i;
    }
	
	public int GetNum()
	{
		return (int)num;
	}

	
	public int GetSaleGold()
	{
		return GetConfig().SaleGold;
	}
	
	/// <summary>
	/// Prices the whole stack once and caches the result. A gold-only price gives gold; otherwise
	/// diamond is used. When both are nonzero, Random.value picks one: with PurchaseGold 5 and num
	/// 4, r &gt; 0.5 gives {0, diamond}, otherwise {1, 20}, and itemToClip then turns 20 into 120.
	/// </summary>
	public int[] GetPurchase()
	{
		if(purchase == null)
		{
			purchase = new int[2];

			int gold = GetConfig().PurchaseGold * GetNum();
			
			int diamond = (int)GameConfig.GetDaimond (GetConfig().PurchaseDiamand * GetNum());
			
			purchase[1] = gold == 0 ? diamond : gold;
			purchase[0] = gold == 0 ? 0 : 1;
			
			if (gold != 0 && diamond != 0)
			{
				float r = Random.value;
				
				purchase[1] = r > 0.5f ? diamond : gold;
				purchase[0] = r > 0.5f ? 0 : 1;
			}

			if(itemToClip)
			{
				purchase[1] = purchase[1] * 6;
			}
		}
		return purchase;
	}
	
	public int GetJinjiGold()
	{
		return GetConfig().JingjiGold;
	}
	
	/// <summary>
	/// Buckets rarity into five bands that index Utils.rareColors and the EquipRareBG1–5 sprites:
	/// 1–2 → 0, 3–5 → 1, 6–9 → 2, 10–14 → 3, and any other value, including 0 or 15 and above, → 4.
	/// </summary>
	public int GetRealRareLv()
	{
		int rareIndex = 0;
		
		switch((int)rare)
		{
		case 1: case 2:
			{
				rareIndex = 0;
				break;
			}
		case 3: case 4: case 5:
			{
				rareIndex = 1;
				break;
			}
		case 6: case 7: case 8: case 9:
			{
				rareIndex = 2;
				break;
			}
		case 10: case 11: case 12: case 13: case 14:
			{
				rareIndex = 3;
				break;
			}	
		default:
			{
				rareIndex = 4;
				break;
			}
		}
		
		return rareIndex;
	}
	
	public string GetEquipRareBG()
	{
		return "EquipRareBG" + (GetRealRareLv() + 1);
	}
	
	public string GetRareColor()
	{
		return Utils.rareColors[GetRealRareLv()];
	}
	
	/// <summary>
	/// Reuses this object for another id: level resets to 1 and rarity is read as in the
	/// constructor, while num and any cached purchase are kept.
	/// </summary>
	public void ChangeId(int id)
	{
		gp = id;
		lv = 1;
		if(GetItemType() == ItemType.EQUIP)
		{
			rare = GetEquipConfig().Rare;
		}
		else
		{
			rare = GetConfig().Rare;
		}

		UpdateProperty();
	}
	
	public void SetNum(int i)
	{
		num = i;
	}
	
	public bool IsGameMoney()
	{
		if(GetItemType() == ItemType.DAIMOND || GetItemType() == ItemType.GOLD || GetItemType() == ItemType.FIGHTSOURCE || GetItemType() == ItemType.SKILL_STONE)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	//测试添加等级
	public void TempAddLv(int lvs)
	{
		// Sets the level to lvs + 1, capped at GetMaxLv, so lvs 4 gives level 5.
		lv = lvs;
		
		lv = lv+ 1;
		if((int)lv > GetMaxLv())
		{
			lv = GetMaxLv();
		}
		
		UpdateProperty();
	}
	
	/// <summary>
	/// Returns -1 if CheckAllowUpgradRare fails. Otherwise it spends both materials and the chips.
	/// If the next rarity is 3 or 10 and the equip row names an UpgradeID, that id is returned and
	/// this item's rare and lv are left unchanged. Otherwise rare goes up by one, lv resets to 1,
	/// and its own id is returned.
	/// </summary>
	public int UpgradeRare()
	{
		if(CheckAllowUpgradRare())
		{
			Debug.Log("11111111111111111111");
			// Built only so the next rarity can be read below.
			ItemInfo ItemNext = new ItemInfo(GetId(), 1, 1, GetRare()+1);

			ItemInfo item = Singleton<PlayerData>.Instance.GetBag().GetEquipAdvItem(GetAdvancedId1());
			
			if(item != null)
			{
				Singleton<PlayerData>.Instance.GetBag().UseEquipAdvItem(item.GetId(), GetAdvancedCount1());
			}
			
			ItemInfo item2 = Singleton<PlayerData>.Instance.GetBag().GetEquipAdvItem(GetAdvacnedId2());
			
			if(item2 != null)		
			{
				Singleton<PlayerData>.Instance.GetBag().UseEquipAdvItem(item2.GetId(), GetAdvancedCount2());
			}
			
			ItemInfo item3 = Singleton<PlayerData>.Instance.GetBag().GetEquipChip(GetCompId());
			
			Singleton<PlayerData>.Instance.GetBag().UseEquipChip(item3, GetAdvancedNeedChipsCount());
			
			int ret = GetId();
			if(ItemNext.GetRare() == 3 || ItemNext.GetRare() == 10)
			{
				if(GetEquipConfig().UpgradeID != 0)
				{
					ret = GetEquipConfig().UpgradeID;
					return ret;
				}
			}
				
				
			lv= 1;
			rare++;
			
			Singleton<PlayerData>.Instance.selfData.UpdateEquipPro();
			UpdateProperty();

			return ret;
		}
		
		return -1;
	}
	
	/// <summary>
	/// Any rarity change also resets the level to 1.
	/// </summary>
	public void SetRare(int r)
	{
		rare = r;
		lv = 1;
		Singleton<PlayerData>.Instance.selfData.UpdateEquipPro();
		
		UpdateProperty();
	}

	public void LoopAddRate(int maxRare)
	{
	}
	
	
	public int GetUpgradeID()
	{
		return GetEquipConfig().UpgradeID;
	}
	
	/// <summary>
	/// Passes only when rare is below MAX_RARE, the level is at least ALLOW_ADV_LV, and the bag
	/// holds enough CompId chips. In addition, each material with a positive count must be in the
	/// bag at that count or more; a material with count 0 is skipped even if it is absent.
	/// </summary>
	public bool CheckAllowUpgradRare()
	{
		if(GetRare() == (int)GameConfig.MAX_RARE)
		{
			return false;
		}
		
		if(GetLv(false) < (int)GameConfig.ALLOW_ADV_LV)
		{
			return false;
		}

		ItemInfo info = this;
		
		ItemInfo info2 = Singleton<PlayerData>.Instance.GetBag().GetEquipChip(GetCompId());
		
		if(info2 == null)
		{
			return false;
		}
		
		if(info2.GetNum() < info.GetAdvancedNeedChipsCount())
		{
			return false;
		}
		
		bool temp = false;
		if(info.GetAdvancedCount1() > 0)
		{
			ItemInfo item = Singleton<PlayerData>.Instance.GetBag().GetEquipAdvItem(info.GetAdvancedId1());

			if(item == null)
			{
				return false;
			}

			if(item.GetNum() >= info.GetAdvancedCount1())
			{
				temp = true;
			}
		}
		else
		{
			temp = true;
		}
		
		if(temp)
		{
			ItemInfo item2 = Singleton<PlayerData>.Instance.GetBag().GetEquipAdvItem(info.GetAdvacnedId2());
			
			if(info.GetAdvancedCount2() > 0)
			{
				if(item2 == null)
				{
					Debug.Log("item2 is nulll temp.name = " + info.GetAdvacnedId2() + " next itemrare = " + info.GetRare());
					return false;
				}
				
				if(item2.GetNum() >= info.GetAdvancedCount2())
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// The level must be below MAX_ITEM_LV and within the role cap, and the bag must hold enough of
	/// STRENGTH_ITEMID for the current real level.
	/// </summary>
	public bool CheckAllowStrength()
	{
		if(GetLv(false) >= (int)GameConfig.MAX_ITEM_LV)
		{
			return false;
		}
				
		// Once the role level or GetEquipLv exceeds 10, the cap is 10 + 2*(roleLv - 10) on
		// GetEquipLv, so role 15 allows equip levels below 20. Otherwise the plain level must stay
		// below the role level.
		if(Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetLv(false) > 10 || GetEquipLv() > 10)
		{
			if(GetEquipLv() >= 10 + 2 * (Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetLv(false) - 10))
			{
				return false;
			}
		}
		else if(GetLv(false) >= Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetLv(false))
		{
			return false;
		}
		
		ItemInfo item = Singleton<PlayerData>.Instance.GetBag().GetEquipAdvItem((int)GameConfig.STRENGTH_ITEMID);
		
		if(item == null)
		{
			return false;
		}
		
		if(item.GetNum() >= GameDB.GetEquLvConfig(GetRealLv()).ItemCount)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

    public void AddTask()
    {
        Singleton<PlayerData>.Instance.AddTaskCondition(7, 1);
    }

    /// <summary>
    /// Each ProcLevup call adds 1 to task condition 7 through AddTask.
    /// </summary>
    protected override void ProcLevup()
    {
        AddTask();
    }
	/// <summary>
	/// Maps item types to bag tabs, and unlisted types fall back to ALL. Only EQUIP makes
	/// UpdateProperty build stats.
	/// </summary>
	public ItemTabelIndex GetTableIndex()
	{
		ItemTabelIndex tabelIndex = ItemTabelIndex.ALL;
		switch(GetItemType())
		{
		case ItemType.SKILL_STONE:
		case ItemType.MOP_UP:
		case ItemType.EQUIP_UP:
		case ItemType.EQUIP_ADD:
		case ItemType.RE_POWER:
		case ItemType.GOLD:
		{
			tabelIndex = ItemTabelIndex.ITEMS;
			break;
		}
		case ItemType.EXERCISE_CHIP:
		case ItemType.MERCENARY_CHIP:
		case ItemType.EQUIP_CHIP:
		{
			tabelIndex = ItemTabelIndex.CHIPS;
			break;
		}
		case ItemType.EQUIP:
		{
			tabelIndex = ItemTabelIndex.EQUIP;
			break;
		}
		}
		return tabelIndex;
	}
}
