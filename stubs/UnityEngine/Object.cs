// Stand-in for UnityEngine.Object: names, Unity's "a destroyed object compares == null", Destroy at
// the end of the frame, and Instantiate, which clones a GameObject tree and points the references
// inside it at the clones.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object reads as null through the flag that DestroyNow sets, and Instantiate
    /// clones a GameObject tree, recording each original's clone before remapping fields.
    /// </summary>
    public class Object
    {
        internal bool _destroyed;

        public virtual string name { get; set; } = "";

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;

        /// <summary>Destroys the object (a GameObject with its children) at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                Engine.DestroyLater(obj);
            }
        }

        /// <summary>
        /// No OnDisable or OnDestroy runs, since DestroyNow only sets flags and detaches, unlike
        /// Unity.
        /// </summary>
        public static void DestroyImmediate(Object obj) => DestroyNow(obj);

        internal static void DestroyNow(Object obj)
        {
            // A Transform is skipped silently; Unity refuses it with an error telling the caller
            // to destroy the GameObject.
            if (IsNull(obj) || obj is Transform)
            {
                return;
            }

            if (obj is GameObject go)
            {
                go.transform.SetParentRaw(null);
                DestroyTree(go);
            }

            (obj as Component)?.gameObject._components.Remove((Component)obj);
            obj._destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            go._destroyed = true;
            go._components.ForEach(c => c._destroyed = true);
            go.transform._children.ForEach(child => DestroyTree(child.gameObject));
        }

        /// <summary>Moves the object's root into a kept scene that no Single load unloads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            // Unity accepts only root objects and warns otherwise; here a child's root is kept.
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go))
            {
                Engine.KeptScene ??= new SceneData { name = "DontDestroyOnLoad", isLoaded = true };
                go.transform.root.gameObject._scene = Engine.KeptScene;
            }
        }

        /// <summary>Components of type T (a class or an interface) on active objects.</summary>
        public static T[] FindObjectsOfType<T>()
        {
            var found = new List<T>();
            foreach (var component in Engine.Components)
            {
                if (!component._destroyed && component is T match && component.gameObject.activeInHierarchy)
                {
                    found.Add(match);
                }
            }

            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, true);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        /// <summary>
        /// Clones a GameObject (or a component's GameObject, giving back the matching component) with
        /// its children; other objects are copied field by field.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (IsNull(source))
            {
                // A shallow copy: lists stay shared and no (Clone) is added, unlike Unity's
                // serialized copy.
                return IsNull(original) ? throw new ArgumentException("The Object you want to instantiate is null.") : (T)original.MemberwiseClone();
            }

            var map = new Dictionary<Object, Object>();
            var root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            root.transform.SetParentRaw(parent);
            if (instantiateInWorldSpace)
            {
                root.transform.position = source.transform.position;
            }

            foreach (var clone in map.Values)
            {
                if (clone is Component component)
                {
                    Remap(component, map);
                }
            }

            Engine.AwakeTree(root);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, (Transform)source.transform.CloneComponent()) { layer = source.layer };
            go._activeSelf = source._activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var component in source._components)
            {
                if (!(component is Transform))
                {
                    var copy = component.CloneComponent();
                    go.Attach(copy);
                    map[component] = copy;
                }
            }

            foreach (var child in source.transform._children)
            {
                CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
            }

            return go;
        }

        /// <summary>Fields that reference the cloned tree point at the clones; UnityEvents start empty.</summary>
        private static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (var type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour)
                     && type != typeof(Component) && type != typeof(Transform); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(component);
                    // Unity remaps references in arrays and lists too and copies persistent
                    // UnityEvent listeners.
                    if (value is Object obj && map.TryGetValue(obj, out var clone))
                    {
                        field.SetValue(component, clone);
                    }
                    else if (value is UnityEvent)
                    {
                        field.SetValue(component, Activator.CreateInstance(value.GetType()));
                    }
                }
            }
        }
    }
}
