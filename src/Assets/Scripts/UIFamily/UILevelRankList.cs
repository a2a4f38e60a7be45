/*
 * Fills a level ranking panel with the player's nickname, rank, and the diamond reward GameDB
 * gives for that rank, plus one LevelRankItem row per entry in the rank list. Init can be called
 * repeatedly, and rows from an earlier call are destroyed first. GetDiamond returns the amount
 * computed by the most recent Init that had a nonzero rank.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILevelRankList : MonoBehaviour
{
	public UILabel NameLabel;
	public UILabel RankLabel;
	public UILabel DiamondLabel;
	public GameObject ReceiveBtn;
	public UIGrid Items;

	List<GameObject> objects;
	int diamond;
	
	public void Init(LevelRankData rdate, bool isShowBtn = true)
	{
		ReceiveBtn.SetActive(isShowBtn);

		NameLabel.text = Singleton<PlayerData>.Instance.GetNickName();
		// Rank 0 shows the no-rank text and hides the receive button; diamond and DiamondLabel are
		// left as they were from any earlier call.
		if(rdate.currNum.ToString() == "0"){
			RankLabel.SetText("无排名");
			ReceiveBtn.SetActive(false);
		}else{
			RankLabel.text = rdate.currNum.ToString();
			diamond = GameDB.GetLevelRankCount(rdate.currNum);
			DiamondLabel.text = "X " + diamond;
		}
		List<LevelRankInfo> items = rdate.rankList;
		if(objects == null) {
			objects = new List<GameObject>();
		} else {
			for(int i = 0; i < objects.Count; i++) {
				// Old rows are moved out of the grid before the deferred Destroy, so the
				// Reposition below lays out only the new rows.
				objects[i].transform.SetParent(this.transform);
				GameObject.Destroy(objects[i]);
			}
			objects.Clear();
		}
		for(int i = 0; i < items.Count; i++){
			GameObject obj = PrefabManager.instance.CreateObject("LevelRankItem", Items.transform);
			LevelRankItem item = obj.GetComponent<LevelRankItem>();
			item.Init(items[i], i);
			objects.Add(obj);
		}
		Items.Reposition();
	}

	public int GetDiamond()
	{
		return diamond;
	}

}
