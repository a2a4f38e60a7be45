/*
 * Builds a selectable server list. UIServer.Init replaces any earlier rows with one ServerItem per
 * ServerListData, numbered from 1. SetShowItem picks the current server from the number saved
 * under the FileDB key ServerIndex, shows it in showItem and writes it to PlayerData.serverData. A
 * touched row saves its number and moves the selection mark. showItem and PlayerData change only
 * on the next SetShowItem call.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ServerItem : MonoBehaviour
{
    public GameObject ServerSelect;

    public UISprite StateIcon;

    public UILabel ServerIndex;

    public UILabel ServerName;

    private ServerListData serverData;

    private int index;

    /// <summary>
    /// Maps status 1, 2 and 3 to sprites state2, state4 and state1. Init indexes this array with
    /// status - 1, so status must be 1 to 3.
    /// </summary>
    private int[] state = { 2, 4, 1 };

    public void Init(ServerListData data, int index)
    {
        this.index = index;
        serverData = data;
        StateIcon.spriteName = "state" + state[data.status - 1];
        ServerIndex.SetText("{0}服", index);
        ServerName.SetText(data.svrName);
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetServerSelect(int index)
    {
        ServerSelect.SetActive(this.index == index);
    }

    public ServerListData GetServerData()
    {
        return serverData;
    }
}

public class UIServer : ButtonInterface
{
    public UIGrid Items;

    public UIScrollBar Bar;

    public ServerItem showItem;

    private int index;

    private List<ServerItem> serverItems;

    private List<ServerListData> serverDatas;

    public void Init(List<ServerListData> datas)
    {
        if (serverItems != null)
        {
            for (int i = 0; i < serverItems.Count; i++)
            {
                // Reparenting before Destroy takes the old rows out of Items at once. Destroy
                // removes them only at the end of the frame, so Reposition below would otherwise
                // still lay them out.
                serverItems[i].transform.SetParent(transform);
                Destroy(serverItems[i].gameObject);
            }
        }
        serverItems = new List<ServerItem>();
        serverDatas = datas;
        GameObject prefab = ResourceLoader.loadGameObject("Prefab/UI/Common/ServerItem");
        for (int i = 0; i < datas.Count; i++)
        {
            GameObject obj = Instantiate(prefab);
            obj.transform.SetParent(Items.transform, false);
            obj.GetComponent<ServerItem>().Init(datas[i], i + 1);
            // Uses the index held from an earlier selection. Before any selection it is 0, which
            // matches no row.
            obj.GetComponent<ServerItem>().SetServerSelect(index);
            obj.GetComponent<Btn>().bin = gameObject;
            serverDatas[i].index = i + 1;
            serverItems.Add(obj.GetComponent<ServerItem>());
        }
        SetShowItem();
        Items.Reposition();
    }

    public void SetShowItem()
    {
        // With no saved ServerIndex, the last server is chosen and saved.
        if (FileDB.HasKey("ServerIndex"))
        {
            index = int.Parse(FileDB.Loads("ServerIndex"));
        }
        else
        {
            index = serverDatas.Count;
            FileDB.Save("ServerIndex", index.ToString());
        }
        // A saved number above the row count is clamped, e.g. saved 7 with 5 rows gives 5. Because
        // index is 1-based, the list must hold at least one server for index - 1 to be valid.
        if (index > serverItems.Count)
        {
            index = serverItems.Count;
        }
        showItem.Init(serverDatas[index - 1], index);
        Singleton<PlayerData>.Instance.serverData = serverDatas[index - 1];
    }

    public override void procTouchUp(GameObject n)
    {
        index = n.GetComponent<ServerItem>().GetIndex();
        FileDB.Save("ServerIndex", index.ToString());
        for (int i = 0; i < serverItems.Count; i++)
        {
            serverItems[i].SetServerSelect(index);
        }
    }
}
