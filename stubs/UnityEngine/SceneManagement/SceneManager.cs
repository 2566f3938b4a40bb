// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: loads the host's build settings
// by index (Host.BuildSettings) and unloads scenes.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var scene in Engine.Scenes.ToArray()) UnloadSceneAsync(new Scene(scene));
            }
            Host.LoadScene(Host.BuildSettings[sceneBuildIndex], sceneBuildIndex);
            // The load finishes before this returns, so the operation is already done; in Unity a
            // scene loads over later frames.
            return new AsyncOperation { isDone = true };
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (scene.isLoaded)
            {
                scene.Data.Loaded = false;
                Engine.Scenes.Remove(scene.Data);
                foreach (var root in scene.GetRootGameObjects()) Object.Destroy(root);
            }
            return new AsyncOperation { isDone = true };
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            return new Scene(Engine.Scenes.Find(scene => scene.BuildIndex == buildIndex));
        }
    }
}
