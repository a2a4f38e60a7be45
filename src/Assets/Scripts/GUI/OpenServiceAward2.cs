/*
 * Shows an event's date range and handles presses of the button named ReceiveBtn, granting one
 * reward item when IsGetPurpleReward() is false and mercenaries 1009, 1012 and 1016 are all open.
 * Init stores the callback and fills the date label. procTouchUp checks the conditions, and
 * GetReward adds the item to the bag and queues it. ShowGetItem then pops queued items one at a
 * time into a shared EquipCompose popup, which is handed ShowGetItem as its callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class OpenServiceAward2 : ButtonInterface {


	public UILabel DateLabel;
	public Action receiveBack;
	public UISprite ReceiveBtn;

	private EquipCompose compose;
	private List<ItemInfo> items;

	public void Init(PartyTime time, Action back){
		receiveBack = back;

		// The callback is stored before this check, so a null time still leaves presses reported
		// to the caller.
		if ( time == null ) return;
		DateLabel.SetText("活动时间：{0}至{1}"
						  , GameTimer.GetDifTimeToString2(time.startTime)
						  , GameTimer.GetDifTimeToString2(time.endingTime));
	}

	public override void procTouchUp(GameObject n){
		if( n.name == "ReceiveBtn" ){
            // The && chain stops at the first failing check, so later mercenary lookups run only
            // while the earlier checks pass.
            if(!Singleton<PlayerData>.Instance.GetDynParty().IsGetPurpleReward() && Singleton<PlayerData>.Instance.GetMercenaryById(1009).IsOpen() && Singleton<PlayerData>.Instance.GetMercenaryById(1012).IsOpen() && Singleton<PlayerData>.Instance.GetMercenaryById(1016).IsOpen())
            {
                GetReward();
                Debug.Log("佣兵都拥有了");
            }
            else
            {
                
                Debug.Log("女武士: "+ Singleton<PlayerData>.Instance.GetMercenaryById(1009).IsOpen() + "天龙剑师: " + Singleton<PlayerData>.Instance.GetMercenaryById(1012).IsOpen() + "圣骑士: " + Singleton<PlayerData>.Instance.GetMercenaryById(1016).IsOpen());
            }
           


            // Runs after every ReceiveBtn press, whether or not a reward was granted.
            if (receiveBack != null)
            {
                receiveBack();
            }
		}
	}

    void GetReward()
    {      
        items = new List<ItemInfo>();
        ItemInfo item = Singleton<PlayerData>.Instance.GetDynParty().GetPurpleItem();
        // The ItemInfo returned by the bag, not the configured one, is what gets queued and shown.
        item = Singleton<PlayerData>.Instance.selfData.bag.AddItem(item, true, false);
        items.Add(item);
        ShowGetItem();
    }

    /// <summary>
    /// Requires GetReward to have run first, since items is only created there. Each call shows the
    /// next queued item and passes itself as the popup's callback. Once the list is empty, the
    /// popup is dismissed instead.
    /// </summary>
    public void ShowGetItem(){
		if( items.Count > 0 ){
			ItemInfo item = items[0];
			items.RemoveAt(0);
			// The popup is created once under the object named UI Root and then reused for later
			// items.
			if( compose == null ){
				compose = PrefabManager.instance.CreateObject("EquipCompose"
															  , GameObject.Find("UI Root").transform)
					.GetComponent<EquipCompose>();
			}
			compose.Init(item, ShowGetItem);
		}else{
			if( compose != null )
				compose.Dis();
		}
	}
}
