/*
 * Registry of prefabs set in the inspector. Awake indexes them by object name, and other code
 * reaches them through the static instance. CreateObject builds a UI prefab under a parent through
 * ResourceLoader, and CreateMercenary clones a mercenary prefab with no parent. Both log an error
 * and return null for an unknown name. Dis empties both tables and clears the instance.
 */
using UnityEngine;
using System.Collections.Generic;


public class PrefabManager : MonoBehaviour
{
    //所有的GameObject
    public GameObject[] prefabs;

    //所有的GameObject
    public Dictionary<string, GameObject> allobj;

    //所有的老佣兵Object
    public GameObject[] MercenaryPrefabs;

    public Dictionary<string, GameObject> MercenaryObjs;

    //key代表的资源名称  value代表的游戏对象

    public static PrefabManager instance;

	void Awake ()
	{
	    allobj = new Dictionary<string, GameObject>();

	    for (int i = 0; i < prefabs.Length; i++)
	    {
	        // Empty slots are skipped; names must be unique, since Dictionary.Add throws on a
	        // repeated key.
	        if (prefabs[i] != null)
	            allobj.Add(prefabs[i].name, prefabs[i]);
	    }

	    MercenaryObjs = new Dictionary<string, GameObject>();

        for (int i = 0; i < MercenaryPrefabs.Length; i++)
        {
            // Every mercenary slot must be filled and uniquely named, since each is added without
            // the null check used above.
            MercenaryObjs.Add(MercenaryPrefabs[i].name,MercenaryPrefabs[i]);
        }

        // instance is set only after both tables exist, so other code can reach the tables through
        // it only after this Awake has run.
        instance = this;
	}
	
    /// <summary>
    /// 根据名称生成对应GameObject
    /// </summary>
    /// <param name="name">要克隆的对象名称</param>
    public GameObject CreateObject(string name, Transform parent)
    {
        if (allobj.ContainsKey(name))
        {
            return ResourceLoader.InitGameObject(allobj[name], parent);
        }
        else
        {
            Debug.LogError("prefabmananger error!  getprfab is null  key is =" + name + "");
            return null;
        }
    }

    public GameObject CreateMercenary(string name)
    {
        if (MercenaryObjs.ContainsKey(name))
        {
            GameObject temp = Instantiate(MercenaryObjs[name]) as GameObject;
            return temp;
        }
        else
        {
            Debug.LogError("prefabmananger error!  getprfab is null  key is =" + name + "");
            return null;
        }
    }


    public void Dis()
    {
        Debug.Log("dis instarnce =================");
        for (int i = 0; i < prefabs.Length; i++)
        {
            prefabs[i] = null;
        }

        for (int i = 0; i < MercenaryPrefabs.Length; i++)
        {
            MercenaryPrefabs[i] = null;
        }
        MercenaryObjs.Clear();
        allobj.Clear();
        // After Dis, PrefabManager.instance is null until another Awake sets it again.
        instance = null;
    }
}
