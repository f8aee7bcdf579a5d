// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour. Engine finds and calls the
// magic methods (Awake, Start, Update, OnApplicationPause, ...) by reflection.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Gives each component its owner GameObject and the awoken and started flags the Engine
    /// checks. CloneComponent copies fields shallowly and clears those flags, so a copy is woken
    /// and started afresh.
    /// </summary>
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;

        public GameObject gameObject => _gameObject;

        public Transform transform => _gameObject?.transform;

        public override string name
        {
            get => _gameObject?.name;
            set => _gameObject.name = value;
        }

        public T GetComponent<T>() => _gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => _gameObject.GetComponent(type);

        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName, object value = null) => _gameObject.SendMessage(methodName, value);

        /// <summary>A field-by-field copy without the engine's bookkeeping.</summary>
        internal virtual Component CloneComponent()
        {
            var copy = (Component)MemberwiseClone();
            copy._gameObject = null;
            copy._awoken = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled => enabled && _gameObject != null && _gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _started;

        internal override Component CloneComponent()
        {
            var copy = (MonoBehaviour)base.CloneComponent();
            copy._started = false;
            return copy;
        }
    }
}
