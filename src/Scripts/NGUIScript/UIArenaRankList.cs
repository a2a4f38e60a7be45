/*
 * Arena leaderboard popup. Init requests the ranking with arguments 1 and 50. The reply sets the
 * player's current-rank label and adds one ArenaRank row per returned entry, then lays out the
 * grid. BackBtn destroys the popup.
 */
using UnityEngine;

public class UIArenaRankList : ButtonInterface {
    public Transform RankList;
    public UIGrid RankListGrid;

    public UILabel RankNumLabel;

    private ArenaRankData rdate;

    public void Init() {
        ShowLoading.Soon();
        Singleton<BatNet>.Instance.GetArenaRank(GetRankRes, 1, 50);
    }

    private void GetRankRes(ResponsePackage res) {
        ShowLoading.Reset();
        TipTools.DisMaskLoading();
        rdate = res.GetResData<ArenaRankData>();
        RankNumLabel.text = rdate.currRank;
        for (int i = 0; i < rdate.rankList.Count; i++) {
            GameObject go = PrefabManager.instance.CreateObject("ArenaRank", RankList);
            go.SetActive(true);
            go.GetComponent<ArenaRank>().Init(rdate.rankList[i]);
        }
        RankListGrid.Reposition();
    }

    public override void procTouchUp(GameObject n) {
        switch (n.name) {
            case "BackBtn":
                Destroy(this.gameObject);
                break;
        }
    }


}
