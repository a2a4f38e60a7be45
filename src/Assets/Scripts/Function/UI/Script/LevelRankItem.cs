/*
 * Fills one leaderboard row; only the top three rows (index 0-2) show the highlight background.
 */
using UnityEngine;

public class LevelRankItem : MonoBehaviour {

    public UISprite PlayerIcon;
    public UILabel NameLabel;
    public UILabel RankLabel;
    public UILabel TimeLabel;
    public UILabel DateLabel;
    public UISprite BG;

    public void Init(LevelRankInfo info,int index)
    {
        BG.enabled = index < 3;
        PlayerIcon.spriteName = info.icon;
        NameLabel.text = info.nickName;
        // index is zero-based, so the first row is shown as rank 1.
        RankLabel.SetText("第{0}名", index + 1);
        TimeLabel.text =  info.usetime+"S";
        DateLabel.text = GameTimer.GetDifTimeToString(info.timestamp);
    }
}
