// Stand-in for UnityEngine.GameObject: a named, layered node that holds components, can be
// switched on and off, and belongs to the scene of its root.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Keeps components in one list and the hierarchy in the Transform tree; lookups scan that list
    /// and walk children depth first, and adding a RectTransform swaps it in for the Transform as
    /// Unity does.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal SceneData _scene;

        public GameObject(string name) : this(name, new Transform())
        {
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            Array.ForEach(components, type => AddComponent(type));
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            Engine.Register(this);
            this.transform = transform;
            Attach(transform);
        }

        /// <summary>
        /// Any int is kept; Unity accepts only layers 0 to 31 and logs an error otherwise.
        /// </summary>
        public int layer { get; set; }

        public Transform transform { get; private set; }

        public bool activeSelf => _activeSelf;

        /// <summary>Active when it and all its parents are.</summary>
        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t != null; t = t._parent)
                {
                    if (!t.gameObject._activeSelf)
                    {
                        return false;
                    }
                }

                return !_destroyed;
            }
        }

        public Scene scene => new Scene(transform.root.gameObject._scene);

        /// <summary>
        /// Turning off calls nothing here, while Unity runs OnDisable on the enabled behaviours
        /// below; turning on only wakes the tree.
        /// </summary>
        public void SetActive(bool value)
        {
            _activeSelf = value;
            if (value)
            {
                Engine.AwakeTree(this);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds the component (after those its [RequireComponent] names) and wakes it when active.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var required in require.types)
                {
                    if (!required.IsAbstract && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }

            if (type.IsInstanceOfType(transform))
            {
                return transform;
            }

            var component = (Component)Activator.CreateInstance(type, true);
            if (component is RectTransform rect)
            {
                ReplaceTransform(rect);
            }
            else
            {
                Attach(component);
                Engine.TryAwake(component);
            }

            return component;
        }

        internal void Attach(Component component)
        {
            component._gameObject = this;
            _components.Add(component);
            Engine.Register(component);
        }

        /// <summary>UI objects: the RectTransform takes the Transform's place, parent and children.</summary>
        private void ReplaceTransform(RectTransform rect)
        {
            var old = transform;
            rect.localPosition = old.localPosition;
            rect.localRotation = old.localRotation;
            rect.localScale = old.localScale;
            rect._children = old._children;
            rect._children.ForEach(child => child._parent = rect);
            rect._parent = old._parent;
            if (old._parent != null)
            {
                old._parent._children[old._parent._children.IndexOf(old)] = rect;
            }

            rect._gameObject = this;
            rect._awoken = true;
            _components[_components.IndexOf(old)] = rect;
            Engine.Register(rect);
            old._destroyed = true;
            transform = rect;
        }

        public T GetComponent<T>()
        {
            foreach (var component in _components)
            {
                if (component is T match)
                {
                    return match;
                }
            }

            return default;
        }

        public Component GetComponent(Type type) => _components.Find(type.IsInstanceOfType);

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var component in _components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }

            return found.ToArray();
        }

        /// <summary>Self first, then depth first; on active objects only unless includeInactive.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (includeInactive || go.activeInHierarchy)
            {
                found.AddRange(go.GetComponents<T>());
                go.transform._children.ForEach(child => Collect(child.gameObject, includeInactive, found));
            }
        }

        /// <summary>Calls the method (any visibility, base classes too) on every component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            Engine.InstallContext();
            if (activeInHierarchy)
            {
                foreach (var component in _components.ToArray())
                {
                    if (!component._destroyed)
                    {
                        Engine.Call(component, methodName, value);
                    }
                }
            }
        }

        /// <summary>The first active object with that name.</summary>
        public static GameObject Find(string name) => Engine.GameObjects.Find(go => go.name == name && go.activeInHierarchy);
    }
}
