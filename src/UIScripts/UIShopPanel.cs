/*
 * Runs the shop screen. Refresh rebuilds one ShopItem for each entry of the player's shop list,
 * and tapping an entry opens a buy panel for it. BuyItem spends the entry's currency, adds the
 * goods to the bag, shows them in an EquipCompose popup and saves the shop. A paid refresh rerolls
 * the list for the current role and rebuilds the grid. The gold and diamond labels are rewritten
 * every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIShopPanel : ButtonInterface {
	public Transform ShopItems;

	public GameObject RefreshPanel;

	public GameObject BuyPanel;

	public UIGrid ShopItemsGrid;

	public ShopBuyPanel shopBuyPanel;

	public UILabel GoldLabel;

	public UILabel DiamondLabel;

	private System.Action backAction;

	private EquipCompose equipCompose;

	private List<ItemInfo> items;

	private ShopItem currentItem;

	public void Init(System.Action back) {
		// Opening the shop clears its refresh red point and closes the shop guide if that guide is
		// still pending.
		Singleton<PlayerData>.Instance.showRereshShopRedPoint = false;
		if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.Shop)) {
			Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.Shop);
		}
		AudioTools.instance.GetAudioManager().PlaySE("Shop");
		backAction = back;
		// GetItemByType filters this full item table, while the grid itself is built from the
		// player's shop list.
		items = GameDB.GetAllItems();
		Refresh();
	}

	private void Update() {
		DiamondLabel.text = Singleton<PlayerData>.Instance.GetDaimond() + "";
		GoldLabel.text = Singleton<PlayerData>.Instance.GetGold() + "";
	}

	public void Refresh() {
		// Each child is detached before Destroy because Destroy only takes effect at the end of
		// the frame; without detaching, childCount would never drop and this loop would not end.
		while (ShopItemsGrid.transform.childCount > 0) {
			GameObject gameObject = ShopItemsGrid.GetChild(0).gameObject;
			gameObject.transform.parent = null;
			Object.Destroy(gameObject);
		}
		Debug.Log("olayerdata.instacndse .gaemtshoitemlist. oucnt = " + Singleton<PlayerData>.Instance.GetShopItemList().Count);
		for (int i = 0; i < Singleton<PlayerData>.Instance.GetShopItemList().Count; i++) {
			GameObject gameObject2 = PrefabManager.instance.CreateObject("ShopItem", ShopItems);
			gameObject2.SetActive(value: true);
			gameObject2.GetComponent<ShopItem>().Init(Singleton<PlayerData>.Instance.GetShopItemList()[i], base.gameObject);
			gameObject2.name = "ShopItem";
		}
		ShopItemsGrid.Reposition();
	}

	private List<ItemInfo> GetItemByType(int ty) {
		List<ItemInfo> list = new List<ItemInfo>();
		for (int i = 0; i < items.Count; i++) {
			if ((int)items[i].GetItemType() == ty) {
				list.Add(items[i]);
			}
		}
		return list;
	}

	public void BuyItem() {
		bool flag = false;
		int[] purchase = currentItem.GetInfo().GetPurchase();
		// purchase[0] picks the currency and purchase[1] the price: {0, 50} spends 50 diamonds,
		// and any nonzero first value spends gold instead.
		flag = ((purchase[0] != 0) ? Singleton<PlayerData>.Instance.UseGold(purchase[1]) : Singleton<PlayerData>.Instance.UseDaimond(purchase[1]));
		if (flag) {
			// A new ItemInfo with the entry's id and count goes into the bag, and the item the bag
			// returns is the one shown in the popup.
			ItemInfo info = new ItemInfo(currentItem.GetInfo().GetId(), currentItem.GetInfo().GetNum());
			ItemInfo itemInfo = Singleton<PlayerData>.Instance.selfData.bag.AddItem(info);
			equipCompose = PrefabManager.instance.CreateObject("EquipCompose", base.transform).GetComponent<EquipCompose>();
			equipCompose.Init(itemInfo, EquipComposeBack);
			BuyPanel.SetActive(value: false);
			currentItem.GetInfo().Del(currentItem.GetInfo().GetNum());
			currentItem.Refresh();
			Singleton<BatNet>.Instance.SaveShopItem();
		}
		else if (purchase[0] == 0) {
			TipTools.ShowDailog("钻石不足，请充值钻石!", isTowBtn: true, SureBuyDaimond, CancelBuy);
		}
		else {
			TipTools.ShowTip("金币不足");
		}
	}

	private void SureBuyDaimond() {
		GameObject gameObject = ResourceLoader.CreateCommonObj("RechargeStorePanel", base.transform.parent);
		gameObject.GetComponent<UIRechargeStorePanel>().Init(null, bFromBuyDaimond: true);
	}

	private void CancelBuy() {
	}

	/// <summary>
	/// Destroys the popup created in BuyItem and updates the diamond label at once.
	/// </summary>
	private void EquipComposeBack() {
		Object.Destroy(equipCompose.gameObject);
		DiamondLabel.text = Singleton<PlayerData>.Instance.GetDaimond().ToString();
	}

	public void Cancel() {
	}

	public override void procTouchUp(GameObject n) {
		switch (n.name) {
		case "BackBtn":
			AudioTools.instance.GetAudioManager().StopSE("Shop");
			if (backAction != null) {
				backAction();
			}
			break;
		case "ShopItem":
			currentItem = n.GetComponent<ShopItem>();
			// An entry with a count of zero or less shows a sold-out tip instead of the buy panel.
			if (currentItem.GetInfo().GetNum() <= 0) {
				TipTools.ShowTip("该道具已售罄");
			}
			else {
				shopBuyPanel.Init(currentItem.GetInfo());
				BuyPanel.SetActive(value: true);
			}
			break;
		case "RefreshBtn":
			RefreshPanel.transform.Find("Sprite/Label").GetComponent<UILabel>().SetText("刷新需要耗费{0}钻石", Singleton<PlayerData>.Instance.GetRefreshShopPrice());
			RefreshPanel.SetActive(value: true);
			break;
		case "SureBtn":
			// The refresh price is charged first; only if that succeeds is the list rerolled for
			// the current role, the refresh count raised, the shop saved and the grid rebuilt.
			if (Singleton<PlayerData>.Instance.UseDaimond(Singleton<PlayerData>.Instance.GetRefreshShopPrice())) {
				Singleton<PlayerData>.Instance.RefreshShopItem(Singleton<PlayerData>.Instance.selfData.GetRoleInfo().GetRoleId());
				Singleton<PlayerData>.Instance.AddShoprefreshCount();
				Singleton<BatNet>.Instance.SaveShopItem();
				Refresh();
				RefreshPanel.SetActive(value: false);
			}
			else {
				TipTools.ShowDailog("钻石不足，请充值钻石!", isTowBtn: true, SureBuyDaimond, CancelBuy);
			}
			break;
		case "ChannelBtn":
			RefreshPanel.SetActive(value: false);
			break;
		case "BuyBtn":
			BuyItem();
			break;
		case "NoBuyBtn":
			BuyPanel.SetActive(value: false);
			break;
		case "DiamondAddBtn": {
			GameObject gameObject = ResourceLoader.CreateCommonObj("RechargeStorePanel", base.transform.parent);
			gameObject.GetComponent<UIRechargeStorePanel>().Init(null, bFromBuyDaimond: true);
			break;
		}
		case "GoldAddBtn":
			PrefabManager.instance.CreateObject("DiamondToGold", base.transform.parent).GetComponent<UIDiamondToGold>().Init(null);
			Debug.Log("购买金币");
			break;
		}
	}
}
