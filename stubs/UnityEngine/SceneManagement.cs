// Stand-in for Unity's SceneManager: a load (at the end of the frame) destroys what is not DontDestroyOnLoad
// and creates the scene's root objects from the layout.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string mName;
        public Scene(string name) { mName = name; }
        public string name { get { return mName; } }
    }
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
    }
}
