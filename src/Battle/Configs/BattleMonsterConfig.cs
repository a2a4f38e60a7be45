/*
 * Holds a LevelID's monster row and, after loading, parses the EnemyID and EnemyNumb list strings
 * into ListValue objects. The two lists are read in parallel, so entry i of EnemyNumbValue is the
 * count for enemy i of EnemyIDValue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleMonsterConfig : ConfigBase
{
    [Config]
    public int    LevelID;
    [Config("")]
	public string   Note;
	[Config("")]
	public string   EnemyID;
	public ListValue EnemyIDValue;
	[Config]
	public int   EnemyLvl;
    [Config("")]
	public string   EnemyNumb;
	public ListValue EnemyNumbValue;
    [Config]
	public int   Time;
	[Config]
	public int 	 DropItemCount;	// 掉落物品数量

	/// <summary>
	/// Replaces with 1 any enemy id that has no MonsterConfig, or whose Portrait is not in
	/// GameConfig.EnableList; only the missing-config case logs a warning.
	/// </summary>
	protected override void PostprocessData ()
	{
		base.PostprocessData();
		EnemyIDValue = new ListValue(EnemyID);
        EnemyNumbValue = new ListValue(EnemyNumb);

		// ListValue indices run from 1 to ListCount inclusive.
		for (int i = 1; i <= EnemyIDValue.ListCount(); ++i)
		{
			MonsterConfig monster = GameDB.GetMonsterConfig((int)EnemyIDValue.GetValue(i));
			if (monster == null)
			{
				EnemyIDValue.SetValue(i, 1);
				Debug.LogWarning("BattleMonsterConfig has error at idx " + this._id);
			}else{
				string Name = monster.Portrait;
				bool isInEnable = false;
				foreach(string Enable_Monster in GameConfig.EnableList)
				{
					if(Enable_Monster == Name)
					{
						isInEnable = true;
						break;
					}
				}
				if(!isInEnable)
				{
					EnemyIDValue.SetValue(i, 1);
				}
			}
		}
	}

	/// <summary>
	/// Adds up every EnemyNumb entry, truncating each one to int.
	/// </summary>
	public int GetEnemyCount()
	{
		int count = 0;
		for (int i = 1; i <= EnemyNumbValue.ListCount(); ++i)
		{
			count += (int)EnemyNumbValue.GetValue(i);
		}
		
		return count;
	}

    /// <summary>
    /// Sums the counts per Portrait, so different ids that share a portrait merge into one entry.
    /// </summary>
    public IDictionary GetEnemyCountDict()
    {
        IDictionary dict = new Dictionary<string, int>();

        for (int i = 1; i <= EnemyIDValue.ListCount(); ++i)
        {
            MonsterConfig config = GameDB.GetMonsterConfig((int)EnemyIDValue.GetValue(i));
            if (dict.Contains(config.Portrait))
            {
                dict[config.Portrait] = (int)dict[config.Portrait] + (int)EnemyNumbValue.GetValue(i);
            }
            else
            {
                dict.Add(config.Portrait, (int)EnemyNumbValue.GetValue(i));
            }
        }

        return dict;
    }
}
