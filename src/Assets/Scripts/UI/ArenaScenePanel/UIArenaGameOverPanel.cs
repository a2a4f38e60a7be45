/*
 * Result screen after an arena battle. Init copies each fighter's portrait, name and remaining HP
 * from their UIArenaHeadIcon, then shows the rank outcome, damage and combo stats and the win or
 * lose sprite. It also stores the new rank into selfData. SureBtn returns to the world map with
 * the arena panel queued next.
 */
using UnityEngine;

public class UIArenaGameOverPanel : ButtonInterface
{
	public GameObject PlayerMan;
	public GameObject PlayerGril;
	public UILabel RankLabel;//排名
	public UILabel RankUPLabel;//排名上升
	public GameObject RankUP;//排名上升
	public UILabel MaxHurtLabel;
	public UILabel MaxComboLabel;//最大连击
	public UISprite ScoreStar;//星级评价

	public UISprite SelfIcon;
	public UILabel SelfName;
	public UILabel SelfHPLabel;
	public UISprite EnemyIcon;
	public UILabel EnemyName;
	public UILabel EmemyHPLabel;

    public void Init(bool isWin,int rank,int oldRank,int maxHurt,int maxCombo, UIArenaHeadIcon self, UIArenaHeadIcon enemy,string uid)
    {
        SelfIcon.spriteName = "PlayerIcon" + self.GetRoleData().GetShowEquips()[1].GetId();
        SelfName.text = self.GetRoleData().GetNickName();
        // The bar fill is rounded to four decimals through a string, then multiplied by 100. For
        // example, 0.123456 becomes "0.1235" and shows as 12.35.
        string spriteName = self.HPSprite.fillAmount.ToString("f4");
        SelfHPLabel.SetText ("剩余血量  {0}%", float.Parse(spriteName) * 100);
        EnemyIcon.spriteName = "PlayerIcon" + enemy.GetRoleData().GetShowEquips()[1].GetId();
        string name = enemy.GetRoleData().GetNickName();
        // For "arenaplayer" entries, the name up to and including the first "-" is dropped; with
        // no "-", IndexOf gives -1, so Substring(0) keeps the whole name.
        if (uid == "arenaplayer")
        {
            name = name.Substring(name.IndexOf("-") + 1);
        }
        EnemyName.text = name;
        spriteName = enemy.HPSprite.fillAmount.ToString("f4");
        EmemyHPLabel.SetText ("剩余血量  {0}%", float.Parse(spriteName) * 100);

        // An old rank of 0 is replaced by 1001 before the arithmetic below. For example, a win
        // reaching rank 990 then shows a rise of 11.
        if(oldRank == 0)
            oldRank = 1001;

        PlayerMan.SetActive( Singleton<PlayerData>.Instance.selfData.IsMan());
        PlayerGril.SetActive(!Singleton<PlayerData>.Instance.selfData.IsMan());
        // A win shows the new rank and a loss shows the old one. The rise badge appears only on a
        // win with a positive gain, though its label is filled either way.
        RankLabel.SetText( "第{0}名", isWin == true? rank.ToString() : oldRank.ToString());
        RankUP.SetActive( isWin == true && oldRank - rank > 0);
        RankUPLabel.SetText( "上升{0}名", oldRank - rank);
        MaxHurtLabel.text = maxHurt.ToString();
        MaxComboLabel.text = maxCombo.ToString();
        ScoreStar.spriteName = isWin == true ?"ScoreWin" : "Lose";
        ScoreStar.MakePixelPerfect();
        // The passed rank is stored whether the battle was won or lost.
        Singleton<PlayerData>.Instance.selfData.svr_arenaRank = rank;
    }

    public override void procTouchUp(GameObject n)
    {
        if(n.name == "SureBtn")
        {
            WorldMapView.SetNextPanel(Transition.ToArenaPanel);
            UILoading.LoadingTo("WorldMap", 0);
        }
    }

}
