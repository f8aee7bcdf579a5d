namespace net.dorrino.utils
{
    using UnitySpriteCutter;
    using UnityEngine;
    using Util;

    /// <summary>
    /// Cuts along a vertical line at its owner's left or right edge. The owner is the parent object.
    /// </summary>
    public class Slicer : MonoBehaviour
    {
        private const float Reach = 0.25f;

        /// <summary>
        /// A line this close to an edge runs along it, so rounding after a cut makes no sliver.
        /// </summary>
        private const float Tolerance = 0.001f;

        public bool Left;

        /// <summary>
        /// Cuts the first other sprite that the line crosses inside, so that the output's first side
        /// is the part on the owner's side; None when the line crosses nothing.
        /// </summary>
        public Option<SpriteCutterOutput> Slice()
        {
            var owner = transform.parent.gameObject;
            var bounds = owner.GetComponent<Renderer>().bounds;
            var x = Left ? bounds.min.x : bounds.max.x;
            var bottom = new Vector2(x, bounds.min.y - Reach);
            var top = new Vector2(x, bounds.max.y + Reach);
            var trash = LayerMask.NameToLayer("Trash");

            foreach (var target in FindObjectsOfType<SpriteRenderer>())
            {
                var other = target.bounds;
                if (target.gameObject == owner || target.gameObject.layer == trash || other.min.x >= x - Tolerance ||
                    other.max.x <= x + Tolerance || other.min.y >= top.y || other.max.y <= bottom.y)
                {
                    continue;
                }

                // The first side lies left of the line's direction, so the line runs down the owner's
                // left edge and up its right edge.
                return Option.Create(SpriteCutter.Cut(new SpriteCutterInput
                {
                    lineStart = Left ? top : bottom,
                    lineEnd = Left ? bottom : top,
                    gameObject = target.gameObject
                }));
            }

            return Option<SpriteCutterOutput>.None;
        }
    }
}
