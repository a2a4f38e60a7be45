/*
 * Shows a recharge event panel with four equipment icons and one mercenary preview. Start picks
 * the icon IDs and labels the button from GetFrlist(). A ReceiveBtn press either shows a mail
 * notice or opens the recharge store, whose callback RefreshDiamond re-reads GetFrlist() to
 * relabel the button. The EquipBtn presses show item or mercenary previews.
 */
using UnityEngine;

public class OpenServiceAward7 : ButtonInterface {
	int[] EquipID = {1012,
		1013,
		1014,
		1015};

    private int merID = 1101;

	public UILabel ReceiveBtnLabel;
	public UISprite[] Icons;
	bool isFrist;

	private System.Action gotoStore;

	void Start(){
		// Icons must hold at most four entries, the length of EquipID. The +78 offset for IsMan()
		// false is applied once per Start, and the preview buttons below use the offset IDs.
		for (int i = 0;i < Icons.Length;i++) {
			if( !Singleton<PlayerData>.Instance.selfData.IsMan() )
				EquipID[i] += 78;
			Icons[i].spriteName = "Equip"+EquipID[i];
		}
		isFrist = Singleton<PlayerData>.Instance.GetFrlist();
		string str = isFrist ? "领取" : "充值";
		ReceiveBtnLabel.SetText(str);
	}

	public override void procTouchUp(GameObject n){
		switch(n.name){
		case "ReceiveBtn":
			if( isFrist ){
				TipTools.ShowTip("服务器将会通过邮件发放奖励！", 2);
				Debug.Log("领取");
			}else{
				Debug.Log("去充值");
				// The store is parented three levels up the hierarchy from this panel.
				GameObject go = ResourceLoader.CreateCommonObj("RechargeStorePanel", transform.parent.parent.parent);
				go.GetComponent<UIRechargeStorePanel>().Init(RefreshDiamond, true);
			}
			break;
		case "EquipBtn1":
			TipTools.ShowEquipItemShow(new ItemInfo(EquipID[0]));
			break;
		case "EquipBtn2":
			TipTools.ShowEquipItemShow(new ItemInfo(EquipID[1]));
			break;
		case "EquipBtn3":
			TipTools.ShowEquipItemShow(new ItemInfo(EquipID[2]));
			break;
		case "EquipBtn4":
			TipTools.ShowEquipItemShow(new ItemInfo(EquipID[3]));
			break;
		case "EquipBtn5":
			TipTools.ShowMercenaryItemShow(new MercenarInfo(merID));
			break;
		}
	}
		
	private void RefreshDiamond(){
		isFrist = Singleton<PlayerData>.Instance.GetFrlist();
		ReceiveBtnLabel.SetText(isFrist ? "领取" : "充值");
	}

}
