using UnityEngine;

/// <summary>
/// 配置表格：item cost by inner code.txt
/// </summary>
public class BuyConfig : ConfigBase
{
    /// <summary>
    /// ID1 pairs with Number1 and ID2 with Number2; Number3 has no id column.
    /// </summary>
    [Config]
    public int    ID1;
    [Config]
    public int    Number1;
    [Config]
    public int    ID2;
    [Config]
    public int    Number2;
    [Config]
    public int     Number3;
}
