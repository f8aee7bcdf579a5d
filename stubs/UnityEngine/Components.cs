// Stand-in for UnityEngine's built-in components and assets (Camera, Canvas, renderers, meshes,
// 2D physics parts, ParticleSystem, Sprite, ScriptableObject) and attributes: data only, no
// rendering and no physics.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the data of built-in components and assets, with no drawing or physics. Most values
    /// are stored and read back unchanged. Camera.main searches the Engine's component registry.
    /// Bounds come from the transform position plus a size, and MeshRenderer uses the extent of its
    /// sibling MeshFilter's mesh vertices.
    /// </summary>
    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get; set; } = 0.5625f;

        /// <summary>The first enabled camera on an active object, in creation order.</summary>
        public static Camera main => (Camera)Engine.Components.Find(c => c is Camera cam && !cam._destroyed && cam.isActiveAndEnabled);
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }

        /// <summary>Stand-in only (Unity makes sprites from textures): a sprite of that pixel size.</summary>
        public static Sprite Create(string name, float width, float height) => new Sprite { name = name, rect = new Rect(0f, 0f, width, height) };
    }

    public enum SpriteDrawMode
    {
        Simple,
        Sliced,
        Tiled
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
        public SpriteDrawMode drawMode { get; set; }

        /// <summary>
        /// Bounds come from size centred on the position, whatever the sprite, unlike Unity, where
        /// a Simple-mode renderer's bounds follow its sprite.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position, new Vector3(size.x, size.y, 0f));
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];

        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0)
                {
                    return new Bounds();
                }

                Vector3 min = vertices[0], max = vertices[0];
                foreach (var v in vertices)
                {
                    min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                    max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
                }

                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class MeshRenderer : Renderer
    {
        /// <summary>The sibling MeshFilter's mesh bounds, moved to the object's position.</summary>
        public override Bounds bounds
        {
            get
            {
                var mesh = GetComponent<MeshFilter>()?.mesh;
                return mesh == null ? base.bounds : new Bounds(mesh.bounds.center + transform.position, mesh.bounds.size);
            }
        }
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = 3,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public bool usedByEffector { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
    }

    /// <summary>What OnCollisionEnter2D receives; the host makes one for the other object.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }

        public void Emit(int count) => particleCount += count;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;

        public RequireComponent(params Type[] types)
        {
            this.types = types;
        }
    }

    public sealed class DisallowMultipleComponent : Attribute
    {
    }

    public sealed class HideInInspector : Attribute
    {
    }

    public sealed class SerializeField : Attribute
    {
    }
}
