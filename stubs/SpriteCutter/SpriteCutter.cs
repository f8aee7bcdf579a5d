// Stand-in for the Unity Sprite Cutter plug-in (UnitySpriteCutter): cuts an object's sprite
// rectangle in two along a line and turns both parts into meshes with polygon colliders.
using System.Collections.Generic;
using UnityEngine;

namespace UnitySpriteCutter
{
    /// <summary>
    /// Splits the sprite renderer's axis-aligned bounds rectangle along the line through the two
    /// input points, after clipping the segment to make sure it crosses the rectangle with non-zero
    /// length. It gives null when there is no SpriteRenderer, the rectangle has no area, the
    /// segment misses it, or either part is under a millionth of the area. The original object and
    /// a world-positioned clone each lose their SpriteRenderer and any BoxCollider2D. Each gains a
    /// fan-triangulated mesh and a polygon collider for its part, with points relative to the
    /// original position.
    /// </summary>
    public class SpriteCutterInput
    {
        public Vector2 lineStart;
        public Vector2 lineEnd;
        public GameObject gameObject;
    }

    public class SpriteCutterOutput
    {
        public GameObject firstSideGameObject;
        public GameObject secondSideGameObject;
    }

    public static class SpriteCutter
    {
        private const float Epsilon = 1e-6f;

        /// <summary>
        /// The first side is the object itself and holds the part left of the line's direction;
        /// the second is a clone. Null when the segment does not pass through the sprite.
        /// </summary>
        public static SpriteCutterOutput Cut(SpriteCutterInput input)
        {
            var renderer = input.gameObject.GetComponent<SpriteRenderer>();
            if (renderer == null)
            {
                return null;
            }

            var min = renderer.bounds.min;
            var max = renderer.bounds.max;
            var rect = new[]
            {
                new Vector2(min.x, min.y), new Vector2(max.x, min.y),
                new Vector2(max.x, max.y), new Vector2(min.x, max.y)
            };
            float area = (max.x - min.x) * (max.y - min.y);
            if (area <= 0f || !SegmentEntersRect(input.lineStart, input.lineEnd, min, max))
            {
                return null;
            }

            var left = new List<Vector2>();
            var right = new List<Vector2>();
            Split(rect, input.lineStart, input.lineEnd, left, right);
            if (Area(left) <= area * Epsilon || Area(right) <= area * Epsilon)
            {
                return null;
            }

            var first = input.gameObject;
            var position = first.transform.position;
            var second = (GameObject)Object.Instantiate(first, first.transform.parent, true);
            second.transform.position = position;

            MakeMesh(first, left, position);
            MakeMesh(second, right, position);
            return new SpriteCutterOutput { firstSideGameObject = first, secondSideGameObject = second };
        }

        private static float Side(Vector2 start, Vector2 end, Vector2 point)
        {
            return (end.x - start.x) * (point.y - start.y) - (end.y - start.y) * (point.x - start.x);
        }

        private static bool SegmentEntersRect(Vector2 start, Vector2 end, Vector3 min, Vector3 max)
        {
            // Clips the segment to the rectangle; it must keep a piece of non-zero length.
            float t0 = 0f;
            float t1 = 1f;
            float dx = end.x - start.x;
            float dy = end.y - start.y;
            var p = new[] { -dx, dx, -dy, dy };
            var q = new[] { start.x - min.x, max.x - start.x, start.y - min.y, max.y - start.y };
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0f)
                {
                    if (q[i] < 0f)
                    {
                        return false;
                    }
                    continue;
                }

                float t = q[i] / p[i];
                if (p[i] < 0f)
                {
                    t0 = Mathf.Max(t0, t);
                }
                else
                {
                    t1 = Mathf.Min(t1, t);
                }
            }

            return t1 - t0 > Epsilon;
        }

        private static void Split(Vector2[] polygon, Vector2 start, Vector2 end, List<Vector2> left,
            List<Vector2> right)
        {
            for (int i = 0; i < polygon.Length; i++)
            {
                var a = polygon[i];
                var b = polygon[(i + 1) % polygon.Length];
                float sa = Side(start, end, a);
                float sb = Side(start, end, b);
                if (sa >= 0f)
                {
                    left.Add(a);
                }
                if (sa <= 0f)
                {
                    right.Add(a);
                }
                if (sa * sb < 0f)
                {
                    float t = sa / (sa - sb);
                    var crossing = new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
                    left.Add(crossing);
                    right.Add(crossing);
                }
            }
        }

        private static float Area(List<Vector2> polygon)
        {
            float sum = 0f;
            for (int i = 0; i < polygon.Count; i++)
            {
                var a = polygon[i];
                var b = polygon[(i + 1) % polygon.Count];
                sum += a.x * b.y - b.x * a.y;
            }
            return Mathf.Abs(sum) / 2f;
        }

        private static void MakeMesh(GameObject target, List<Vector2> polygon, Vector3 position)
        {
            Object.DestroyImmediate(target.GetComponent<SpriteRenderer>());
            var box = target.GetComponent<BoxCollider2D>();
            if (box != null)
            {
                Object.DestroyImmediate(box);
            }

            var vertices = new Vector3[polygon.Count];
            var points = new Vector2[polygon.Count];
            for (int i = 0; i < polygon.Count; i++)
            {
                points[i] = new Vector2(polygon[i].x - position.x, polygon[i].y - position.y);
                vertices[i] = new Vector3(points[i].x, points[i].y, 0f);
            }

            var triangles = new int[(polygon.Count - 2) * 3];
            for (int i = 0; i < polygon.Count - 2; i++)
            {
                triangles[i * 3] = 0;
                triangles[i * 3 + 1] = i + 1;
                triangles[i * 3 + 2] = i + 2;
            }

            var mesh = new Mesh();
            mesh.vertices = vertices;
            mesh.triangles = triangles;
            target.AddComponent<MeshFilter>().mesh = mesh;
            target.AddComponent<MeshRenderer>();
            target.AddComponent<PolygonCollider2D>().points = points;
        }
    }
}
