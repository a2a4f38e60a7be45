/*
 * Plain records for ranking data: RankData and BossRankData each pair a crank value with a list of
 * RankInfo rows, and BossRankData adds an attack string.
 */
using System.Collections.Generic;
public class RankData {
    public int crank;
    public List<RankInfo> rankList;
}

public class BossRankData
{
    public string attack;
    public int crank;
    public List<RankInfo> rankList;
}

public class RankInfo{
    
    /// <summary>
    /// Same field names and element types as the matching fields of PlayerPackage_R2.
    /// </summary>
    public List<nMercenarData> nMercanarList;
    public int[] currentMercanar;
    public int[] arenaCurrentMercanar;
    public RankRoleData role;
    public int[] currentEquips;
    public int[] currentEquips2;
    public int[] currentFashion;
    public bool isFashion = false;
    public bool isEquip2 = false;
    public string nickName;
    public SendPropertyData svr_combat;
    public string _id;
    public string attack;
    public string uid;
    public int svr_arenaRank;
}

public class RankRoleData{
    public int id;
    public int lv;
}
