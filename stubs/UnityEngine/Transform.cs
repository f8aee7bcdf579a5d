// Stand-in for UnityEngine's Transform and RectTransform: the parent/child tree and positions.
// World position = parent's world position + localPosition (parent rotation and scale ignored).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        /// <summary>Kept as the local rotation: no parent in the game rotates.</summary>
        public Quaternion rotation
        {
            get => localRotation;
            set => localRotation = value;
        }

        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers);

        /// <summary>A point in this object's space, in the world (rotation and scale ignored).</summary>
        public Vector3 TransformPoint(float x, float y, float z) => position + new Vector3(x, y, z);

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        public Transform root => _parent == null ? this : _parent.root;

        public int childCount => _children.Count;

        public Transform GetChild(int index) => _children[index];

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (parent == this || (parent is object && parent._destroyed))
            {
                return;
            }

            var world = position;
            // An object taken out of a tree stays in the scene of its former root.
            gameObject._scene = root.gameObject._scene;
            SetParentRaw(parent);
            if (worldPositionStays)
            {
                position = world;
            }

            Engine.AwakeTree(gameObject);
        }

        internal void SetParentRaw(Transform parent)
        {
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
        }

        internal override Component CloneComponent()
        {
            var copy = (Transform)base.CloneComponent();
            copy._parent = null;
            copy._children = new List<Transform>();
            return copy;
        }

        /// <summary>Iterates a copy, so children may be destroyed or moved meanwhile.</summary>
        public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Vector2 offsetMax { get; set; }

        public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);
    }
}
