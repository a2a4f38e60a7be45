/*
 * Arena battle-log popup. Init requests the logs, and LogsBack reverses the returned list, so rows
 * appear in the opposite order from the server's, one ArenaRecord per entry, before the grid is
 * laid out. BackBtn destroys the popup; ShareBtn only logs.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIArenaRecord : ButtonInterface {
    public Transform RecordList;
    public UIGrid RecordListGrid;


    public void Init() {
        ShowLoading.Soon();

        Singleton<BatNet>.Instance.ArenaLogs(LogsBack);

    }

    private void LogsBack(ResponsePackage res) {
        ShowLoading.Reset();

        List<ArenaScoreBackData> logs = res.GetResData<List<ArenaScoreBackData>>();
        logs.Reverse();
        for (int i = 0; i < logs.Count; i++) {
            GameObject go = PrefabManager.instance.CreateObject("ArenaRecord", RecordList);
            go.SetActive(true);
            go.GetComponent<ArenaRecord>().Init(logs[i]);
        }
        RecordListGrid.Reposition();
    }

    public override void procTouchUp(GameObject n) {
        switch (n.name) {
            case "BackBtn":
                Destroy(this.gameObject);
                break;
            case "ShareBtn":
                Debug.Log("分享");
                break;
        }
    }

}
