// Stand-in for Unity's UnityEngine.SceneManagement: scenes from the build list in Engine.Scenes,
// loaded singly or additively; the asynchronous calls finish at the start of the next frame.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single, Additive
    }

    public struct Scene
    {
        public Scene(int buildIndex) { this.buildIndex = buildIndex; }

        public int buildIndex { get; private set; }
        public bool isLoaded { get { return Engine.loaded.Contains(buildIndex); } }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.Load(sceneBuildIndex, mode == LoadSceneMode.Single);
        }

        public static void LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.Later(() => LoadScene(sceneBuildIndex, mode));
        }

        public static void UnloadSceneAsync(int sceneBuildIndex)
        {
            Engine.Later(() => Engine.Unload(sceneBuildIndex));
        }

        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
        public static Scene GetSceneByBuildIndex(int buildIndex) { return new Scene(buildIndex); }
    }
}
