/*
 * Builds seven daily sign-in items, one for each day, and sets the scroll bar from the player's
 * sign count. A receive button adds that day's items to the bag, advances the count, marks it
 * shown, saves it through BatNet and redraws the item.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISevenDaySignPanel : ButtonInterface {
	public UIGrid Items;

	public UIScrollBar ScrollBar;

	private System.Action backAction;

	public void Init(System.Action back) {
		backAction = back;
		for (int i = 0; i < 7; i++) {
			GameObject gameObject = PrefabManager.instance.CreateObject("SevenDaySignItem", Items.transform);
			SevenDaySignItem component = gameObject.GetComponent<SevenDaySignItem>();
			component.Init(i + 1, base.gameObject);
		}
		// Dividing by 7f keeps the ratio a float: a count of 3 gives about 0.43 and a count of 7
		// gives 1.
		ScrollBar.value = Singleton<PlayerData>.Instance.GetSevenCount() / 7f;
		Items.Reposition();
	}

	public override void procTouchUp(GameObject n) {
		switch (n.name) {
		case "BackBtn":
			if (backAction != null) {
				backAction();
			}
			break;
		case "ReceiveBtn":
			SevenDaySignItem component = n.transform.parent.GetComponent<SevenDaySignItem>();
			List<ItemInfo> itemList = component.GetItemList();
			for (int i = 0; i < itemList.Count; i++) {
				Singleton<PlayerData>.Instance.GetBag().AddItem(itemList[i]);
			}
			Singleton<PlayerData>.Instance.SetSevenCount();
			Singleton<PlayerData>.Instance.SetSevenIsShow(true);
			Singleton<BatNet>.Instance.SaveSevenCount();
			component.Refresh();
			break;
		}
	}
}
