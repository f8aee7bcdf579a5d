/*
 * Static registry and loader for scene controllers and views, keyed by their exact runtime type,
 * so it holds at most one controller and one view per type. Controllers are created on demand and
 * looked up by type. Scenes are loaded by a name derived from the controller type and unloaded
 * from a Scene value. CloseAll and DisposeCommandQueues act on every registered controller.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Util;
using net.dorrino.scenehandler.Extensions;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace net.dorrino.scenehandler
{
    public class SceneHandler
    {
        /// <summary>
        /// Counts every Register call and never decreases, so each newly registered view gets a
        /// higher number than any before it.
        /// </summary>
        private static int _renderCounter = 0;

        internal static readonly Dictionary<Type, ISceneController> SceneControllers =
            new Dictionary<Type, ISceneController>();

        private static Dictionary<Type, ASceneView> SceneViews = new Dictionary<Type, ASceneView>();

        private const string SceneControllerString = "SceneController";

        public static TSceneController Get<TSceneController>() where TSceneController : ISceneController
        {
            return (TSceneController) Get(typeof(TSceneController));
        }

        public static Option<TSceneController> TryGet<TSceneController>() where TSceneController : class, ISceneController
        {
            // Gives back an Option instead of throwing when no controller of that type is
            // registered.
            return Option.Create(SceneControllers.Get(typeof(TSceneController)) as TSceneController);
        }


        private static ISceneController Get(Type type)
        {
            if (SceneControllers.TryGetValue(type, out var controller))
            {
                return controller;
            }

            throw new KeyNotFoundException($"Type {type} not found in SceneControllers!");
        }

        public static async Task LoadController<TSceneController>(bool additively = true)
            where TSceneController : ISceneController
        {
            string controllerName = typeof(TSceneController).Name;
            // The scene name is the type name with every "SceneController" removed, so
            // MenuSceneController loads the scene Menu.
            string sceneName = controllerName.Replace(SceneControllerString, string.Empty);

            await LoadScene(sceneName, additively);
            Debug.Log($"Successfully loaded: {sceneName}!");
        }

        public static AsyncOperation LoadScene(string sceneName, bool additively = true)
        {
            Debug.Log($"Loading scene with name: {sceneName}!");
            return SceneManager.LoadSceneAsync(sceneName,
                       additively ? LoadSceneMode.Additive : LoadSceneMode.Single);
        }

        public static AsyncOperation UnloadScene(Scene scene)
        {
            Debug.Log($"<color=#880000>Unloading scene with name: {scene.name}</color>");
            return SceneManager.UnloadSceneAsync(scene);
        }

        public static TSceneController Create<TSceneController>() where TSceneController : ISceneController
        {
            var type = typeof(TSceneController);
            if (SceneControllers.ContainsKey(type))
            {
                throw new Exception($"Contoller {type} was already created!");
            }

            Debug.Log($"<color=#008000ff>Creating type : {type}</color>");
            // Needs a public parameterless constructor. The instance is stored before it is
            // returned, so it is already registered when the view calls WithView.
            var sceneController = (TSceneController) Activator.CreateInstance(type);
            SceneControllers[type] = sceneController;
            return sceneController;
        }

        public static int Register(ASceneView sceneView)
        {
            // A second view of the same type replaces the first, and Unregister removes by type,
            // so it drops whichever view is stored.
            SceneViews[sceneView.GetType()] = sceneView;
            return ++_renderCounter;
        }

        public static void Unregister(ASceneView sceneView)
        {
            SceneViews.Remove(sceneView.GetType());
        }

        public static async Task CloseAll()
        {
            // The controllers are copied to a list first because each Close removes its own entry
            // from the dictionary, which would break direct enumeration; the copy is walked from
            // last to first.
            var controllers = SceneControllers.Values.ToList();
            for (var i = controllers.Count - 1; i >= 0; i--)
            {
                var sceneController = controllers[i];
                Debug.Log($">>>>>>>>>>>>> sceneController: {sceneController.GetScene().name}");
                await sceneController.Close();
                Debug.Log($"kvp.Key : {sceneController} UNLOADED");
            }

            SceneControllers.Clear();
        }

        public static void DisposeCommandQueues()
        {
            foreach (var sceneController in SceneControllers.Values)
            {
                Debug.Log($"<color=#0000ff>STOPPING COMMAND Q OF sceneController : {sceneController}</color>");
                sceneController.DisposeCommandQueue();
            }
        }
    }
}
