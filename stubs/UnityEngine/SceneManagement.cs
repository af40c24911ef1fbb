// Stand-in for UnityEngine.SceneManagement: a load takes effect at the next frame of EngineHost,
// which builds the scene the player registered under that name.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public Scene(string name) { this.name = name; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => EngineHost.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene(EngineHost.activeScene);

        internal static void RaiseSceneLoaded(string name)
        {
            try { sceneLoaded?.Invoke(new Scene(name), LoadSceneMode.Single); }
            catch (System.Exception e) { Debug.LogException(e); }
        }
    }
}
