/*
 * Shows one row of the arena battle log. Init takes a single ArenaScoreBackData and fills the left
 * side from the attacker and the right side from the defender. It then works out the elapsed-time
 * text and chooses the win or lose art. The art depends on whether the local player was the
 * attacker, as found by comparing attacker._id with PlayerData.pids, and on who won. GetPlayerIcon
 * and GetTimeString are helpers used only by Init.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class ArenaRecord : ButtonInterface
{
    public UISprite BG;
    public UISprite ScoreIcon;
    public UISprite AtkIcon;
    public UISprite DefIcon;

    public UISprite LeftPlayerIcon;
    public UILabel LeftPlayerLevel;
    public UILabel LeftPlayerName;

    public UISprite RightPlayerIcon;
    public UILabel RightPlayerLevel;
    public UILabel RightPlayerName;

    public UILabel LeftLabel;
    public UILabel RightLabel;

    public UISprite LeftIcon;
    public UISprite RightIcon;

    public UILabel TimeLabel;


    public void Init(ArenaScoreBackData data)
    {
        LeftPlayerIcon.spriteName = GetPlayerIcon(data.attacker);
        LeftPlayerLevel.text = GameDB.GetRoleTitle(data.attacker.role.id, data.attacker.role.lv);
        // For "arenaplayer" entries only the text after the first "-" is shown. With no "-",
        // IndexOf gives -1, so Substring(0) keeps the whole name.
        if (data.attacker.uid == "arenaplayer")
        {
            LeftPlayerName.text = data.attacker.nickName.Substring(data.attacker.nickName.IndexOf("-") + 1);
        }
        else
        {
            LeftPlayerName.text = data.attacker.nickName;
        }
        RightPlayerIcon.spriteName = GetPlayerIcon(data.defense);
        RightPlayerLevel.text = GameDB.GetRoleTitle(data.defense.role.id, data.defense.role.lv);
        if (data.defense.uid == "arenaplayer")
        {
            RightPlayerName.text = data.defense.nickName.Substring(data.defense.nickName.IndexOf("-") + 1);
        }
        else
        {
            RightPlayerName.text = data.defense.nickName;
        }

        // The difference is in seconds, because GetTimeString scales it by TicksPerSecond.
        TimeLabel.text = GetTimeString(GameTimer.getTime() - data.timestmp);

        LeftLabel.gameObject.SetActive(false);
        RightLabel.gameObject.SetActive(false);

        // These defaults mean a defender win. The branches below change only what differs from
        // them.
        ScoreIcon.spriteName = "ScoreWin";
        BG.spriteName = "WinBG";
        AtkIcon.spriteName = "AtkLose";
        DefIcon.spriteName = "DefWin";

        // Both sides are compared as ObscuredString, so the check runs against the protected pids
        // value.
        if ((ObscuredString)data.attacker._id == Singleton<PlayerData>.Instance.pids) //我是进攻方
        {
            // An attacker loss keeps the default AtkLose/DefWin icons and changes only the score
            // icon and background.
            if (data.winer == "defense")
            {
                ScoreIcon.spriteName = "Lose";
                BG.spriteName = "LoseBG";
            }
            else
            {
                AtkIcon.spriteName = "AtkWin";
                DefIcon.spriteName = "DefLose";
                LeftIcon.spriteName = "skillUpIcon";
                // The label is shown only when swop is 1 and the difference is positive. For
                // example, defense rank 12 and attacker rank 5 shows a rise of 7.
                if (data.swop == 1)
                {
                    LeftLabel.gameObject.SetActive(data.defense.svr_arenaRank - data.attacker.svr_arenaRank > 0);
                    LeftLabel.SetText("排名上升{0}名", data.defense.svr_arenaRank - data.attacker.svr_arenaRank);
                }
                
            }
        }
        else   //我是防守方
        {
            // When the defender wins, nothing changes and the default win art stays. Only an
            // attacker win switches to lose art.
            if (data.winer == "attacker")
            {
                AtkIcon.spriteName = "AtkWin";
                DefIcon.spriteName = "DefLose";
                if (data.swop == 1)
                {
                    // Uses the same defense-minus-attacker difference as the attacker branch, so
                    // the rise one side sees equals the drop the other sees.
                    RightLabel.gameObject.SetActive(data.defense.svr_arenaRank - data.attacker.svr_arenaRank > 0);
                    RightLabel.SetText("排名下降{0}名", data.defense.svr_arenaRank - data.attacker.svr_arenaRank);
                }
                ScoreIcon.spriteName = "Lose";
                BG.spriteName = "LoseBG";
            }
        }

        // Runs after the score sprite has been chosen, so the widget is resized to the final
        // sprite.
        ScoreIcon.MakePixelPerfect();
    }

    /// <summary>
    /// Days and hours appear only when they are nonzero. Minutes always appear, and seconds only
    /// when under an hour. For example, 3725 s gives "1时2分前" and 59 s gives "0分59秒前".
    /// </summary>
    string GetTimeString(long time)
    {
        time *= TimeSpan.TicksPerSecond;
        string s = "";

        TimeSpan sp = new TimeSpan(time);
        if (sp.Days > 0)
        {
            s += sp.Days + Singleton<TextTool>.Instance.LanguageForNGUI("天");
        }
        if (sp.Hours > 0)
        {
            s += sp.Hours + Singleton<TextTool>.Instance.LanguageForNGUI("时");
        }
        s += sp.Minutes + Singleton<TextTool>.Instance.LanguageForNGUI("分");
        if (sp.Hours < 1 && sp.Days < 1)
        {
            s += sp.Seconds + Singleton<TextTool>.Instance.LanguageForNGUI("秒");
        }
        s += Singleton<TextTool>.Instance.LanguageForNGUI("前");
        return s;
    }

    /// <summary>
    /// Uses equipment slot 1. currentEquips2 overrides it when isEquip2 is set, and currentFashion
    /// overrides both when isFashion is set.
    /// </summary>
    private string GetPlayerIcon(RankInfo data)
    {
        int index = 1; int equip = data.currentEquips[index];
        if (data.isEquip2) equip = data.currentEquips2[index];
        if (data.isFashion) equip = data.currentFashion[index];
        string icon = "PlayerIcon" + equip;
        return icon;
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "ShareBtn":
                Debug.Log("分享");
                break;
        }
    }


}
