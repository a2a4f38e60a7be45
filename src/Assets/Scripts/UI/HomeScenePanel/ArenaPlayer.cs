/*
 * Draws an opponent's character on the ranking screen. SetDekaronBtnBin records the player ID
 * (read back through GetArenaPlayerID), binds the button and fills the name, title, rank and
 * battle power labels. It then activates the male or female model by role ID and dresses it either
 * in a fixed suit when isFashion is set, or in each item of the active equipment set.
 */
using UnityEngine;

/// <summary>
/// 排名界面的主角
/// </summary>
public class ArenaPlayer : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel RankNumLabel;
    public UILabel BattelNumLabel;
    public GameObject PlayerMan;
    public GameObject PlayerWoman;
    ChangeEquController changeEqu;
    string playerID;
    public string GetArenaPlayerID()
    {
        return playerID;
    }

    /// <summary> 
    /// 初始化
    /// </summary>
    /// <param name="bin">绑定按钮</param>
    /// <param name="data"></param>
    public void SetDekaronBtnBin(GameObject bin,RankInfo data)
    {
        playerID = data._id;
        GetComponent<Btn>().bin = bin;
        PlayerMan.SetActive(false);
        PlayerWoman.SetActive(false);
        string name = data.nickName;
        // Same name trimming as the result and rank screens: for "arenaplayer" entries, the text
        // up to the first "-" is dropped.
        if (data.uid == "arenaplayer")
        {
            name = name.Substring(name.IndexOf("-") + 1);
        }
        NameLabel.text = name;
        LevelLabel.text = GameDB.GetRoleTitle(data.role.id, data.role.lv);
        RankNumLabel.text = data.svr_arenaRank + "";
        // Battle power is left blank when svr_combat is null.
        BattelNumLabel.text = data.svr_combat == null ? "" : data.svr_combat.combatPowerVal + "";
        if(data.role.id == (int)GameConfig.MAN_PLAYER)
        {
            PlayerMan.SetActive(true);
            changeEqu = PlayerMan.GetComponent<ChangeEquController>();
        }
        else
        {
            PlayerWoman.SetActive(true);
            changeEqu = PlayerWoman.GetComponent<ChangeEquController>();
        }

        // Fashion takes priority over equipment; the suit number is chosen by role alone.
        if (data.isFashion)//时装
        {

            if(data.role.id == (int)GameConfig.MAN_PLAYER)
            {
                changeEqu.ChangeSuit(13, (int)GameConfig.MAN_PLAYER);//蓝武神
            }
            else
            {
                changeEqu.ChangeSuit(26, (int)GameConfig.WOMAN_PLAYER);
                Debug.Log("这个是女角的时装");
            }

        }
        else
        {
            // isEquip2 selects the second equipment array, and each ID in it is wrapped in a new
            // ItemInfo and applied to the model.
            int[] currentEquips = data.isEquip2 == true ? data.currentEquips2 : data.currentEquips;
            for (int j = 0; j < currentEquips.Length; j++)
            {
                ItemInfo performEqu = new ItemInfo(currentEquips[j]);
                changeEqu.ChangeEquip(performEqu, data.role.id, true);
            }
        }
    }
}
