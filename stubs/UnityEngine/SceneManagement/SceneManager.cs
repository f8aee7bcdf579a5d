// Stand-in for UnityEngine.SceneManagement: a scene is what the host's registered builder makes.
// Loading runs the builder at once, wakes the new objects after it, and completes a frame later.
namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        public string name;
        public bool isLoaded;
    }

    public struct Scene
    {
        internal readonly SceneData _data;

        internal Scene(SceneData data)
        {
            _data = data;
        }

        public string name => _data?.name;

        public static bool operator ==(Scene a, Scene b) => a._data == b._data;
        public static bool operator !=(Scene a, Scene b) => a._data != b._data;
        public override bool Equals(object other) => other is Scene s && s._data == _data;
        public override int GetHashCode() => _data?.GetHashCode() ?? 0;
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        /// <summary>Loaded scenes in load order (the DontDestroyOnLoad scene is not counted).</summary>
        public static int sceneCount => Engine.LoadedScenes.Count;

        public static Scene GetSceneAt(int index) => new Scene(Engine.LoadedScenes[index]);


        /// <summary>Null (and an error) when no builder is registered under that name.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.InstallContext();
            if (!Engine.Builders.TryGetValue(sceneName, out var build))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }

            if (mode == LoadSceneMode.Single)
            {
                foreach (var loaded in Engine.LoadedScenes.ToArray())
                {
                    Engine.UnloadNow(loaded);
                }
            }

            var scene = new SceneData { name = sceneName, isLoaded = true };
            Engine.LoadedScenes.Add(scene);
            if (mode == LoadSceneMode.Single || Engine.ActiveScene == null)
            {
                Engine.ActiveScene = scene;
            }

            Engine.BuildScene(scene, build);
            var op = new AsyncOperation();
            Engine.CompleteNextFrame(op);
            return op;
        }

        /// <summary>Destroys the scene's objects at once; null when the scene is not loaded.</summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!Engine.LoadedScenes.Contains(scene._data))
            {
                return null;
            }

            Engine.UnloadNow(scene._data);
            var op = new AsyncOperation();
            Engine.CompleteNextFrame(op);
            return op;
        }
    }
}
