/*
 * Runs the lucky-draw screen with two boxes: SliverBox is set up with true and priced in gold, and
 * GoldBox with false and priced in diamonds. Free buttons show the item from the box's GetLuckItem
 * and save through BatNet. Paid one and ten draws check and spend gold or diamonds, then draw from
 * PlayerData's LuckDraw. Results appear in a LuckDrawOne or LuckDrawTen object created beside this
 * screen. Update rewrites both currency labels every frame. While PlayerData needs the guide, it
 * moves from the silver free button to the gold free button to a first ten-draw notice, advanced
 * by LuckBoxOneBack and ended by tapping GuideObject.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UILuckDraw : ButtonInterface
{
	public LuckDrawBox SliverBox;
	public LuckDrawBox GoldBox;
	public UILabel GoldLabel;
	public UILabel DiamondLabel;
	public Transform SliverFreeBtn;
	public Transform GoldFreeBtn;
	public GameObject GuideObject;
	public LuckDrawItemShow ItemShow;

	Action backAction;
	bool isGuide = false;

	public void Init(Action back)
	{
		// The guide highlight is set before the boxes are set up and before GuideObject is hidden;
		// GuideObject only reappears from LuckBoxOneBack.
		OpenNoviceGuide();	
		AudioTools.instance.GetAudioManager().PlaySE("LuckDraw",0f);
		backAction = back;
		SliverBox.Init(true);
		GoldBox.Init(false);
		GuideObject.SetActive(false);
	}

	/// <summary>
	/// Polled every frame so the labels follow gold and diamond changes made by draws or the stores
	/// opened from here.
	/// </summary>
	void Update()
	{
		DiamondLabel.text = Singleton<PlayerData>.Instance.GetDaimond() + "";
		GoldLabel.text = Singleton<PlayerData>.Instance.GetGold() + "";
	}

	public override void procTouchUp (GameObject n)
	{
		switch(n.name)
		{
		case "SliverItemShow":
			ItemShow.gameObject.SetActive(true);
			// The silver box's preview uses the gold item list, matching the convention below
			// where isGold true means the gold-priced silver box.
			ItemShow.Init(Singleton<PlayerData>.Instance.GetLuckDraw().GetGoldLuckDrawItems());
			break;
		case "GoldItemShow":
			ItemShow.gameObject.SetActive(true);
			ItemShow.Init(Singleton<PlayerData>.Instance.GetLuckDraw().GetDaimondLuckDrawItems());
			break;
		case "ItemShowBG":
			ItemShow.gameObject.SetActive(false);
			break;
		case "DiamondAddBtn":
			GameObject buyDiamond = ResourceLoader.CreateCommonObj("RechargeStorePanel", transform.parent);
			buyDiamond.GetComponent<UIRechargeStorePanel>().Init(null, true);
			break;
		case "GoldAddBtn":
			GameObject temp = PrefabManager.instance.CreateObject("DiamondToGold",this.transform.parent);
			temp.GetComponent<UIDiamondToGold>().Init(null);
			Debug.Log("购买金币");
			break;
		case "freeGoldBtn":
			if(isGuide){
				NoviceGuide.ClearHightLight();
			}
			ShowLuckBox(true,false,null,SliverBox.GetLuckItem());
			Singleton<BatNet>.Instance.SaveLuckData();
			break;
		case "freeDmBtn":
			if(isGuide){
				NoviceGuide.ClearHightLight();
			}
			ShowLuckBox(false,false,null,GoldBox.GetLuckItem());
			Singleton<BatNet>.Instance.SaveLuckData();
			break;
		case "SliverOneBtn":
			Debug.Log("白银宝箱一次");
			if(Singleton<PlayerData>.Instance.GetGold() >= GameConfig.GOLD_ONEDRAW_PRICE) {
				// Gold is spent locally before the draw; nothing in this branch saves, unlike the
				// free draw.
				Singleton<PlayerData>.Instance.UseGold(GameConfig.GOLD_ONEDRAW_PRICE);
				ShowLuckBox(true,false,null,Singleton<PlayerData>.Instance.GetLuckDraw().DrawOne(true));
			}else {
				TipTools.ShowTip("金币不足", 2f);
			}
			break;
		case "SliverTenBtn":
			Debug.Log("白银宝箱十次");
			if(Singleton<PlayerData>.Instance.GetGold() >= GameConfig.GOLD_TENDRAW_PRICE) {
				Singleton<PlayerData>.Instance.UseGold(GameConfig.GOLD_TENDRAW_PRICE);
				ShowLuckBox(true,true,Singleton<PlayerData>.Instance.GetLuckDraw().GoldDrawTen(),null);
				// Only the first silver ten-draw sets GoldFirst, re-initialises the box and saves;
				// later ten-draws do not save here.
				if(!Singleton<PlayerData>.Instance.GetLuckDraw().GoldFirst){
					Singleton<PlayerData>.Instance.GetLuckDraw().GoldFirst = true;
					SliverBox.Init(true);
					Singleton<BatNet>.Instance.SaveLuckData();
				}
			}else {
				TipTools.ShowTip("金币不足", 2f);
			}
			break;
		case "GoldOneBtn":
			if(Singleton<PlayerData>.Instance.GetDaimond() >= GameConfig.GetDaimond(GameConfig.DAIMOND_ONEDRAW_PRICE)) {
				// The price from GameConfig.GetDaimond is compared as returned but cast to int
				// when spent.
				Singleton<PlayerData>.Instance.UseDaimond((int)GameConfig.GetDaimond(GameConfig.DAIMOND_ONEDRAW_PRICE));
				ShowLuckBox(false,false,null,Singleton<PlayerData>.Instance.GetLuckDraw().DrawOne(false));
			}else {
				// With too few diamonds a dialog offers the recharge store through SureBuyDaimond;
				// CancelBuy does nothing.
				TipTools.ShowDailog("钻石不足，请充值钻石!", true, SureBuyDaimond, CancelBuy,null,true);
			}
			break;
		case "GoldTenBtn":
			if(Singleton<PlayerData>.Instance.GetDaimond() >= GameConfig.GetDaimond(GameConfig.DAIMOND_TENDRAW_PRICE)) {
				Singleton<PlayerData>.Instance.UseDaimond((int)GameConfig.GetDaimond(GameConfig.DAIMOND_TENDRAW_PRICE));
				ShowLuckBox(false,true,Singleton<PlayerData>.Instance.GetLuckDraw().DaimondDrawTen(),null);
				if(!Singleton<PlayerData>.Instance.GetLuckDraw().DaimondFirst){
					Singleton<PlayerData>.Instance.GetLuckDraw().DaimondFirst = true;
					GoldBox.Init(false);
					Singleton<BatNet>.Instance.SaveLuckData();
				}
			}else {
				TipTools.ShowDailog("钻石不足，请充值钻石!", true, SureBuyDaimond, CancelBuy,null,true);
			}
			break;
		case "BackBtn":
			AudioTools.instance.GetAudioManager().StopSE("LuckDraw");
			if(backAction != null) {
				backAction();
			}
			break;
		case "GuideObject":
			GuideObject.SetActive(false);
			EndNoviceGuide();
			break;
		}
	}

	void SureBuyDaimond() {
		GameObject buyDiamond = ResourceLoader.CreateCommonObj("RechargeStorePanel", transform.parent);
		buyDiamond.GetComponent<UIRechargeStorePanel>().Init(null, true);
	}

	void CancelBuy() {
		
	}
	/// <summary>
	/// isGold is true for the silver box. Single draws pass item and null for items; ten draws pass
	/// the list and null for item. The prefab name becomes "LuckDrawOne" or "LuckDrawTen".
	/// </summary>
	void ShowLuckBox(bool isGold,bool isTen,List<ItemInfo> items,ItemInfo item){
		GameObject obj = PrefabManager.instance.CreateObject("LuckDraw" + (isTen ? "Ten" : "One"),transform.parent);
		if(isTen){
			LuckDrawTen luckTen = obj.GetComponent<LuckDrawTen>();
			luckTen.Init(isGold,items);
		}else{
			LuckDrawOne luckOne = obj.GetComponent<LuckDrawOne>();
			// Only single draws get a close callback, so only they move the guide forward.
			luckOne.Init(isGold,item,LuckBoxOneBack);
		}
	}
	/// <summary>
	/// After a single silver draw the guide moves to the gold free button; after a single gold draw
	/// it shows GuideObject with the first ten-draw item's name for 5 seconds.
	/// </summary>
	void LuckBoxOneBack(bool isGold){
		if(isGuide){
			if(isGold){
				NoviceGuide.ClearHightLight();
				NoviceGuide.SetHightLight(GoldFreeBtn,"24小时可以免费抽奖一次金色宝箱",-1,true);
			}else{
				GuideObject.SetActive(true);
				NoviceGuide.ClearHightLight();
				// The item named in the notice is chosen by character sex: 78 is added to the
				// configured ID when IsMan is false.
				int id = (int)GameConfig.DAIMOND_TENDRAW_FIRST_ITEM;
				if(!Singleton<PlayerData>.Instance.selfData.IsMan()){
					id += 78;
				}
				string name = new ItemInfo(id).GetName();
				NoviceGuide.SetHightLight(GuideObject.transform,string.Format(Singleton<TextTool>.Instance.LanguageForNGUI("首次十连必出超强紫色装备{0}！超强战力，值得信赖！！"),name),5,true);

			}
		}
	}

	public void OpenNoviceGuide(){
		if(Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.LuckDraw)){
			isGuide = true;
			NoviceGuide.SetHightLight(SliverFreeBtn,"5分钟可以免费抽奖一次白银宝箱，每天最多5次免费！",-1,true);
		}
	}

	/// <summary>
	/// Tapping GuideObject ends the guide and closes it in PlayerData, so OpenNoviceGuide will not
	/// start it again.
	/// </summary>
	public void EndNoviceGuide(){
		isGuide = false;
		NoviceGuide.ClearHightLight();
		NoviceGuide.NoviceGuideGameObject.SetActive(false);
		Singleton<PlayerData>.Instance.CloseGuide(GuideIndex.LuckDraw);
	}
}
