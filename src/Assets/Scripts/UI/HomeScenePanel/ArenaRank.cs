/*
 * Fills one row of the ranking list with the rank number, the display name (trimmed up to the
 * first "-" for "arenaplayer" entries), a portrait sprite and a title from role ID and level.
 */
using UnityEngine;

/// <summary>
/// 排名Icon组件
/// </summary>
public class ArenaRank : MonoBehaviour
{
    public UILabel NumLabel;
    public UISprite Icon;
    public UILabel LevelLabel;
    public UILabel NameLabel;

    public void Init(RankInfo data)
    {
        NumLabel.text = data.svr_arenaRank.ToString();
        string name = data.nickName;
        if (data.uid == "arenaplayer")
        {
            name = name.Substring(name.IndexOf("-") + 1);
        }
        NameLabel.text = name;
        // The portrait comes from element 1 of the chosen set. isEquip2 switches to the second
        // equipment set, and isFashion is checked last, so it overrides both.
        int index = data.currentEquips[1];
        if (data.isEquip2 == true)
        {
            index = data.currentEquips2[1];
        }
        if (data.isFashion == true)
        {
            index = data.currentFashion[1];
        }
        Icon.spriteName = "PlayerIcon" + index;

        LevelLabel.text = GameDB.GetRoleTitle(data.role.id, data.role.lv);
    }
}
