/*
 * Generic base for a controller paired with one scene view. The view creates the controller
 * through SceneHandler and hands itself in. Closing tears down the command queue, the registry
 * entry, the view and its scene. The type parameters tie each controller type to one view type,
 * and the static Exists and Get look the controller up by its own type.
 */
using System;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;
using UnityEngine;

namespace net.dorrino.scenehandler
{
    public class ASceneController<TSceneController, TSceneView> : ISceneController, IDisposable
        where TSceneController : ASceneController<TSceneController, TSceneView>
        where TSceneView : ASceneView<TSceneView, TSceneController>
    {
        private Scene _scene;
        private bool _disposed;

        protected CommandQueue<TSceneController> CommandQueue { get; } =
            new CommandQueue<TSceneController>();

        public TSceneView SceneView { get; private set; }

        protected internal void WithView(TSceneView sceneView)
        {
            SceneView = sceneView;
            // The scene is taken from the view's GameObject, so Close later unloads whichever
            // scene the view lives in.
            _scene = sceneView.gameObject.scene;
            Init();
        }

        public virtual async Task Close()
        {
            Debug.Log($"CLOSING {typeof(TSceneController)}");
            // Only the first call does anything. The registry entry is removed before the unload
            // is awaited, so Exists is already false while the scene unloads.
            if (!_disposed)
            {
                _disposed = true;
                CommandQueue.Dispose();
                Dispose();

                SceneHandler.SceneControllers.Remove(typeof(TSceneController));

                UnityEngine.Object.Destroy(SceneView);
                await SceneHandler.UnloadScene(_scene);
            }
        }

        public Scene GetScene() => _scene;

        public void DisposeCommandQueue()
        {
            CommandQueue.Dispose();
        }

        public virtual void Init() { }

        public static bool Exists => SceneHandler.TryGet<TSceneController>().HasValue;

        public static TSceneController Get => SceneHandler.Get<TSceneController>();

        public virtual void Dispose()
        {
            CommandQueue.Dispose();
        }
    }
}
