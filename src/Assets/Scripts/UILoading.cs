using UnityEngine;

public static class UILoading
{
    //当前（正在进入的）场景名
    public static string SceneName;

    public static void LoadingTo(string scene)
    {
        LoadingTo(scene, 0, null);
    }

    public static void LoadingTo(string scene, int type)
    {
        LoadingTo(scene, type, null);
    }

    public static void LoadingTo(string scene, int type, PlayerPackage_R2 data)
    {
        SceneName = scene;
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
    }
}
