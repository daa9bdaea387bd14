// Stand-in for the Unity engine (UnityEngine.SceneManagement): Scene and SceneManager (a load happens at the end of the current Step).
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
        public int buildIndex => Array.IndexOf(Engine.BuildScenes, name);
        public bool isLoaded => name != null && name == Engine.activeScene;
        public bool IsValid() => !string.IsNullOrEmpty(name);
    }

    public class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static void Loaded() => sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => Engine.BuildScenes.Length;
        public static Scene GetActiveScene() => new Scene(Engine.activeScene);
        /// <summary>
        /// The mode is ignored, so an Additive load replaces the scene as Single does, while Unity
        /// adds it to the loaded scenes.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Engine.LoadScene(Engine.SceneName(sceneBuildIndex));
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation { progress = 0.9f };
            Engine.LoadScene(sceneName, op);
            return op;
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(Engine.SceneName(sceneBuildIndex));
    }
}
