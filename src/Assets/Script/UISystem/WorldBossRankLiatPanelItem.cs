using UnityEngine;

/// <summary>
/// 排行榜列表中的一行：名次、名字、战力或伤害量
/// </summary>
public class WorldBossRankLiatPanelItem : MonoBehaviour
{
    public UILabel RankLabel;
    public UILabel NameLabel;
    public UILabel AttackLabel;

    private Ranks rank;

    public void Init(Ranks r)
    {
        rank = r;
        RankLabel.text = r.num + "";
        NameLabel.text = r.nickName;
        AttackLabel.text = r.attack;
    }

    public int GetRank()
    {
        return rank.num;
    }
}
