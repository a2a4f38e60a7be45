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
        GameDB.InitDBNew();
    }
}
