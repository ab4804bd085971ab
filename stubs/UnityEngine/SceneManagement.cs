// Stand-in for the Unity engine's UnityEngine.SceneManagement: scenes by build index, built by the
// host's builders (Engine.SceneBuilders).
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly Engine.SceneData data;

        internal Scene(Engine.SceneData data) { this.data = data; }

        public int buildIndex => data?.buildIndex ?? -1;
        public bool isLoaded => data != null && Engine.scenes.Contains(data);
    }

    public static class SceneManager
    {
        /// <summary>Loads at once, as the engine does with the first scene it opens.</summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Engine.LoadScene(sceneBuildIndex, mode);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) =>
            Engine.LoadSceneAsync(sceneBuildIndex, mode);

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
        {
            Engine.UnloadScene(sceneBuildIndex);
            return new AsyncOperation { progress = 1, isDone = true };
        }

        public static Scene GetSceneByBuildIndex(int buildIndex) =>
            new Scene(Engine.scenes.Find(s => s.buildIndex == buildIndex));

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Engine.activeScene = scene.data;
            return true;
        }
    }
}
