using UnityEngine;

public class Globals
{
    public Starter MStarter { get; private set; }

    public NativeProxy MNativeProxy { get; private set; }

    private bool hasInit = false;

    public void Init()
    {
        MStarter = Object.FindObjectOfType<Starter>();
        if (hasInit) return;
        hasInit = true;

        //第一次运行：声音默认打开（同时建立存档）
        if (FileDB.Loads("se") == "") FileDB.Save("se", "open");
        if (FileDB.Loads("bgm") == "") FileDB.Save("bgm", "open");

        new AudioTools();
        MNativeProxy = AudioTools.instance.GetNativeProxy();
        TipTools.init();
        NoviceGuide.Init();
        //随包的配置表放到FileDB读取的目录
        foreach (TextAsset table in Resources.LoadAll<TextAsset>("Config")) FileDB.WriteByte(table.name, table.bytes);
        GameDB.InitDBNew();
    }
}
