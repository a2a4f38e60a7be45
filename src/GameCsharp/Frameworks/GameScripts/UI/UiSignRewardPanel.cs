/*
 * Creates one reward item for each entry of the sign info's reward list and places a highlight on
 * the current day's item, visible only while a reward can be claimed. Tapping that item while it
 * is claimable grants the reward, marks the item done and shows the reward in an EquipCompose
 * popup. Tapping any other item shows details that depend on its item type.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISignRewardPanel : ButtonInterface {
	public Transform SignRewardItemLight;

	public Transform SignRewardItem;

	public UIGrid SignRewardItemGrid;

	private GameObject[] Items;

	private System.Action backAction;

	private List<ItemInfo> items;

	private EquipCompose compose;

	public void Init(System.Action back) {
		backAction = back;
		List<ItemInfo> rewardList = Singleton<PlayerData>.Instance.GetSignInfo().GetRewardList();
		Items = new GameObject[rewardList.Count];
		for (int i = 0; i < rewardList.Count; i++) {
			GameObject gameObject = PrefabManager.instance.CreateObject("SignRewardItem", SignRewardItem);
			gameObject.GetComponent<SignRewardItem>().Init(rewardList[i], base.gameObject, i + 1);
			gameObject.SetActive(value: true);
			// Every item is named item so that procTouchUp routes taps on any of them through one
			// case.
			gameObject.name = "item";
			Items[i] = gameObject;
		}
		SignRewardItemGrid.Reposition();
		// Sign indices start at 1 while Items starts at 0, so a current index of 3 highlights
		// Items[2].
		SetLight(Singleton<PlayerData>.Instance.GetSignInfo().GetCurrentSignIndex() - 1);
	}

	public void SetLight(int id) {
		if (Singleton<PlayerData>.Instance.GetSignInfo().AllowGetSignReward()) {
			SignRewardItemLight.gameObject.SetActive(value: true);
		}
		else {
			SignRewardItemLight.gameObject.SetActive(value: false);
		}
		Debug.Log("items.count ] " + Items.Length + " id === " + id);
		// Passing worldPositionStays false and then setting a zero local position centres the
		// highlight on the chosen item.
		SignRewardItemLight.SetParent(Items[id].transform, worldPositionStays: false);
		SignRewardItemLight.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Takes entries from the items list one at a time. Each EquipCompose calls back here when it
	/// finishes, so the next entry is shown, and once the list is empty the popup is dismissed.
	/// </summary>
	public void ShowGetItem() {
		if (items.Count > 0) {
			ItemInfo info = items[0];
			items.RemoveAt(0);
			if (compose == null) {
				compose = PrefabManager.instance.CreateObject("EquipCompose", base.transform).GetComponent<EquipCompose>();
			}
			compose.Init(info, ShowGetItem);
		}
		else if (compose != null) {
			compose.Dis();
		}
	}

	public override void procTouchUp(GameObject n) {
		switch (n.name) {
		case "item":
			bool flag = true;
			if (n.GetComponent<SignRewardItem>().GetID() == Singleton<PlayerData>.Instance.GetSignInfo().GetCurrentSignIndex() && Singleton<PlayerData>.Instance.GetSignInfo().AllowGetSignReward()) {
				Singleton<PlayerData>.Instance.GetSignInfo().GetSignReward(n.GetComponent<SignRewardItem>());
				SignRewardItemLight.gameObject.SetActive(value: false);
				n.GetComponent<SignRewardItem>().SetIsDone(true);
				items = new List<ItemInfo>();
				items.Add(n.GetComponent<SignRewardItem>().GetItemInfo());
				ShowGetItem();
				flag = false;
			}
			if (flag) {
				ItemInfo itemInfo = n.GetComponent<SignRewardItem>().GetItemInfo();
				if (itemInfo.GetItemType() == ItemType.EQUIP) {
					TipTools.ShowEquipItemShow(itemInfo);
				}
				else if (itemInfo.GetItemType() == ItemType.EQUIP_CHIP) {
					// A chip's details show the equipment it composes into, found by its comp ID.
					ItemInfo item = new ItemInfo(itemInfo.GetCompId());
					TipTools.ShowEquipItemShow(item);
				}
				else if (itemInfo.GetItemType() == ItemType.MERCENARY || itemInfo.GetItemType() == ItemType.MERCENARY_CHIP) {
					TipTools.ShowMercenaryItemShow(new MercenarInfo(itemInfo.GetParam()));
				}
				else {
					TipTools.ShowTip(itemInfo.GetNote());
				}
			}
			break;
		case "BackBtn":
			if (backAction != null) {
				backAction();
			}
			break;
		}
	}
}
