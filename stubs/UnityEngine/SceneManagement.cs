// Stand-in for Unity's SceneManager: a load (at the end of the frame) destroys what is not DontDestroyOnLoad
// and creates the scene's root objects from the layout.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene
    {
        readonly string mName;
        public Scene(string name) { mName = name; }
        public string name { get { return mName; } }
        public bool isLoaded { get { return mName == Engine.activeScene; } }
        public bool IsValid() { return !string.IsNullOrEmpty(mName); }
        public GameObject[] GetRootGameObjects() { return Engine.Roots(); }
    }
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.LoadScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.LoadScene(sceneName);
            return new AsyncOperation { isDone = true, progress = 1f };
        }
        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
    }
}
