/*
 * Shows a cumulative diamond-spending event. Init writes the dates and spawns seven
 * TotalUseDiamondItem rows, passing each the spent count and this object as its button target. A
 * ReceiveBtn press inside a row reads that row's BuyConfig and marks its buy state. It then adds
 * both configured items to the bag, saves the buy state through BatNet and refreshes the row.
 */
using UnityEngine;

public class OpenServiceAward8 : ButtonInterface {
	public UILabel DateLabel;
	public UIGrid Items;
	public void Init(PartyTime time, int count){
		// A null time returns before any rows are created.
		if ( time == null ) return;
		var t = time.startTime;
		var r = time.endingTime;

		DateLabel.SetText("活动时间：{0}至{1}", GameTimer.GetDifTimeToString2(t), GameTimer.GetDifTimeToString2(r));

		for (int i = 0; i < 7; i++) {
			GameObject go = PrefabManager.instance.CreateObject("TotalUseDiamondItem", Items.transform);
			TotalUseDiamondItem item = go.GetComponent<TotalUseDiamondItem>();
			item.Init(i, count, gameObject);
		}
		Items.Reposition();
	}

	public override void procTouchUp(GameObject n){
		switch (n.name) {
		case "ReceiveBtn":
			// The pressed button's parent must carry the TotalUseDiamondItem.
			TotalUseDiamondItem p = n.transform.parent.GetComponent<TotalUseDiamondItem>();
			BuyConfig c = p.GetBuyConfig();
			// The buy state slot is the config _id minus 1, set to 1 before the items are added.
			Singleton<PlayerData>.Instance.SetBuyState(c._id - 1 , 1);
			ItemInfo item =  new ItemInfo(c.ID1, c.Number1,true, true);
			// Equipment and equipment chips take ID plus 78 when IsMan() is false, so ID 500
			// becomes 578; other item types keep their ID.
			if( item.GetItemType() == ItemType.EQUIP_CHIP || item.GetItemType() == ItemType.EQUIP){
				if( !Singleton<PlayerData>.Instance.selfData.IsMan() ){
					item = new ItemInfo(c.ID1+78, c.Number1, true, true);
				}
			}
			Singleton<PlayerData>.Instance.GetBag().AddItem(item,false, false);
			item = new ItemInfo(c.ID2, c.Number2,true, true);
			if( item.GetItemType() == ItemType.EQUIP_CHIP || item.GetItemType() == ItemType.EQUIP){
				if( !Singleton<PlayerData>.Instance.selfData.IsMan() ){
					item = new ItemInfo(c.ID2+78, c.Number2, true,true);
				}
			}
			Singleton<PlayerData>.Instance.GetBag().AddItem(item,false, false);
			Singleton<BatNet>.Instance.SaveBuyState();
			p.Refresh();
			break;
		}
	}
}
