// Stand-in for UnityEngine's built-in components and assets (Camera, Canvas, renderers, meshes,
// 2D physics parts, ParticleSystem, Sprite, ScriptableObject): plain data, no rendering, no physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get; set; } = 0.5625f;
        public bool orthographic { get; set; } = true;

        /// <summary>The first enabled camera on an active object, in creation order.</summary>
        public static Camera main
        {
            get
            {
                foreach (var component in Engine.Components)
                {
                    if (component is Camera camera && !camera._destroyed && camera.isActiveAndEnabled)
                    {
                        return camera;
                    }
                }

                return null;
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));

        /// <summary>Stand-in helper for hosts and asset bundles: a sprite of that pixel size.</summary>
        public static Sprite Create(string name, float width, float height, float pixelsPerUnit = 100f)
        {
            return new Sprite { name = name, rect = new Rect(0f, 0f, width, height), pixelsPerUnit = pixelsPerUnit };
        }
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
        public Color color { get; set; } = Color.white;

        public override Bounds bounds => new Bounds(transform.position, new Vector3(size.x, size.y, 0f));
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];

        public Bounds bounds
        {
            get
            {
                if (vertices == null || vertices.Length == 0)
                {
                    return new Bounds(Vector3.zero, Vector3.zero);
                }

                var result = new Bounds(vertices[0], Vector3.zero);
                foreach (var vertex in vertices)
                {
                    result.Encapsulate(vertex);
                }

                return result;
            }
        }

        public void RecalculateBounds()
        {
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }

    public class MeshRenderer : Renderer
    {
        /// <summary>The sibling MeshFilter's mesh bounds, moved to the object's position.</summary>
        public override Bounds bounds
        {
            get
            {
                var mesh = GetComponent<MeshFilter>()?.mesh;
                if (mesh == null)
                {
                    return base.bounds;
                }

                var local = mesh.bounds;
                return new Bounds(local.center + transform.position, local.size);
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
        public float gravityScale { get; set; } = 1f;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public bool usedByEffector { get; set; }
        public bool isTrigger { get; set; }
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
        public Rigidbody2D rigidbody => gameObject.GetComponent<Rigidbody2D>();
        public Collider2D collider => gameObject.GetComponent<Collider2D>();
    }

    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }
        public bool isPlaying { get; private set; }

        public void Emit(int count) => particleCount += count;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() => particleCount = 0;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.name = "";
            return instance;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(params Type[] types)
        {
            this.types = types;
        }

        internal IReadOnlyList<Type> types { get; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
