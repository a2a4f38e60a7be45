/*
 * One recharge store entry: SetBuyBtnBin fills it from a PayConfig and stores its index and
 * callback, and any press calls that callback with the index.
 */
using UnityEngine;

public class RechargeStoreItem : ButtonInterface {
	public UISprite Icon;
	public UILabel PayDiaLabel;
	public UILabel BuyBtnTxtLabel;
	public GameObject BuyBtn;
	public GameObject MonthCard;
	public UILabel DescLabel;
	public GameObject Donate;
	public UILabel DonateLabel;

	private int index;
	private PayConfig config;
	private System.Action<int> callback;

	public void SetBuyBtnBin(int ind, PayConfig pc, System.Action<int> ac){
		index = ind;
		config = pc;
		callback = ac;
		BuyBtnTxtLabel.SetText(pc.Note, pc.MoneyDia);
		Icon.spriteName = "PayIcon"+pc.IconID;

		// When GetFrlist() is false, the bonus label shows PayDia and entry 0 hides the bonus.
		// Otherwise the bonus shows only when DonateDia is positive.
		if( !Singleton<PlayerData>.Instance.GetFrlist() ){
			if ( index == 0 )
				Donate.SetActive(false);
			DonateLabel.text = "" + pc.PayDia;
		}else{
			Donate.SetActive( pc.DonateDia > 0 );
			DonateLabel.text = "" + pc.DonateDia;
		}	
			
		PayDiaLabel.text = "" + pc.PayDia;
		//月卡
		MonthCard.SetActive(pc._id ==1);
		DescLabel.SetText("玩家每日领取{0}钻石", GameConfig.GetDaimond(120));
	}

	public PayConfig GetConfig(){
		return config;
	}

	public override void procTouchUp(GameObject n){
		// Any touch on this object fires the callback, so SetBuyBtnBin must run first.
		callback(index);
	}
}
