// Stand-in for UnityEngine.Object: names, Unity's "destroyed compares == null", Destroy at the end
// of the frame, and Instantiate, which clones a GameObject tree and points references inside it at
// the clones.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;

        internal bool _destroyed;
        private int _id = ++_nextId;
        private string _name = "";

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        public int GetInstanceID() => _id;

        public override string ToString() => $"{name} ({GetType().FullName})";

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => _id;

        public static bool operator ==(Object a, Object b)
        {
            var aNull = IsNull(a);
            var bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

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

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
            {
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }

            switch (obj)
            {
                case GameObject go:
                    go.transform.SetParentRaw(null);
                    DestroyTree(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the Transform is not allowed; destroy its GameObject.");
                    break;
                case Component component:
                    component.gameObject._components.Remove(component);
                    component._destroyed = true;
                    break;
                default:
                    obj._destroyed = true;
                    break;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            go._destroyed = true;
            foreach (var component in go._components)
            {
                component._destroyed = true;
            }

            foreach (var child in go.transform._children)
            {
                DestroyTree(child.gameObject);
            }
        }

        /// <summary>Moves the object's root into the scene that no Single load unloads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go))
            {
                Engine.KeptScene ??= Engine.NewScene("DontDestroyOnLoad");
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

        public static T FindObjectOfType<T>()
        {
            var all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : default;
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, true);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }

            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy._id = ++_nextId;
                copy._name = original.name + "(Clone)";
                return (T)copy;
            }

            var map = new Dictionary<Object, Object>();
            var root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            var worldPosition = source.transform.position;
            if (!IsNull(parent))
            {
                root.transform.SetParentRaw(parent);
                root._scene = null;
            }

            if (instantiateInWorldSpace)
            {
                root.transform.position = worldPosition;
            }

            foreach (var pair in map)
            {
                if (pair.Value is Component component)
                {
                    Remap(component, map);
                }
            }

            Engine.AwakeTree(root);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var transform = (Transform)source.transform.MemberwiseClone();
            transform.ResetClone();
            transform._children = new List<Transform>();
            transform._parent = null;
            var go = new GameObject(source.name, transform) { layer = source.layer };
            go._activeSelf = source._activeSelf;
            map[source] = go;
            map[source.transform] = transform;
            foreach (var component in source._components)
            {
                if (component is Transform)
                {
                    continue;
                }

                var copy = (Component)component.MemberwiseClone();
                copy.ResetClone();
                go.Attach(copy);
                map[component] = copy;
            }

            foreach (var child in source.transform._children)
            {
                CloneTree(child.gameObject, map).transform.SetParentRaw(transform);
            }

            return go;
        }

        /// <summary>
        /// Points fields that reference the cloned tree at the clones, gives UnityEvent fields a
        /// fresh event, and copies arrays of objects with their entries remapped.
        /// </summary>
        private static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (var type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour)
                     && type != typeof(Component) && type != typeof(Transform); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(component);
                    switch (value)
                    {
                        case Object obj when map.TryGetValue(obj, out var clone):
                            field.SetValue(component, clone);
                            break;
                        case UnityEvent evt:
                            field.SetValue(component, Activator.CreateInstance(evt.GetType()));
                            break;
                        case Array array when typeof(Object).IsAssignableFrom(array.GetType().GetElementType()):
                            var copy = (Array)array.Clone();
                            for (var i = 0; i < copy.Length; i++)
                            {
                                if (copy.GetValue(i) is Object entry && map.TryGetValue(entry, out var entryClone))
                                {
                                    copy.SetValue(entryClone, i);
                                }
                            }

                            field.SetValue(component, copy);
                            break;
                    }
                }
            }
        }

        internal virtual void ResetClone()
        {
            _id = ++_nextId;
            _destroyed = false;
        }
    }
}
