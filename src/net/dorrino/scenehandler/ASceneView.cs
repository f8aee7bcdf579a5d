/*
 * MonoBehaviour base for scene views. On Awake each view registers with SceneHandler, lifts its
 * canvas above earlier views, optionally survives scene loads or starts hidden, and then runs
 * Init. The generic subclass's Init creates the matching controller and passes itself in, so each
 * view brings up its controller when its scene awakes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace net.dorrino.scenehandler
{
    public abstract class ASceneView : MonoView, IDisposable
    {
        protected virtual bool HideOnAwake => false;

        protected virtual bool DontDestroy => false;

        protected override void Awake()
        {
            // Register returns a counter that grows by one per registration, so later views sort
            // above earlier ones.
            var renderCount = SceneHandler.Register(this);
            SetSortingOrder(renderCount);
            if (DontDestroy)
            {
                DontDestroyOnLoad(this);
            }

            if (HideOnAwake)
            {
                Hide();
            }

            Init();

            base.Awake();
        }

        private void SetSortingOrder(int renderCount)
        {
            Canvas canvas = GetComponentInChildren<Canvas>();
            if (canvas != null)
            {
                Debug.Log($"SET SORTING ORDER: {this.name} - {canvas.sortingOrder} - {renderCount}");
                // Only raises the order: a canvas already at 10 keeps 10 when the count is 3.
                if (canvas.sortingOrder < renderCount)
                {
                    canvas.sortingOrder = renderCount;
                }
            }
        }

        public virtual void Hide()
        {
            Debug.Log($"{gameObject.name} : HIDE");
            gameObject.SetActive(false);
        }

        public virtual void Show()
        {
            Debug.Log($"{gameObject.name} : SHOW");
            gameObject.SetActive(true);
        }

        protected virtual void Init() { }

        public void Dispose()
        {
            SceneHandler.Unregister(this);
        }
    }

    public abstract class ASceneView<TSceneView, TSceneController> : ASceneView
        where TSceneView : ASceneView<TSceneView, TSceneController>
        where TSceneController : ASceneController<TSceneController, TSceneView>
    {
        protected override void Init()
        {
            // Create throws if a controller of this type already exists, so a second view of the
            // same type fails here.
            SceneHandler.Create<TSceneController>().WithView((TSceneView) this);

            base.Init();
        }


    }
}
