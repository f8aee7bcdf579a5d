namespace net.dorrino.stacksmash
{
    using System.Threading.Tasks;
    using net.dorrino.utils;
    using UnityEngine;

    /// <summary>
    /// The falling block. Its box collider is a thin strip along the bottom edge, which lands on
    /// the platforms.
    /// </summary>
    [RequireComponent(typeof(Rigidbody2D))]
    public class Player : MonoBehaviour
    {
        public enum PlayerDirection
        {
            Left,
            Right
        }

        public Slicer SlicerLeft;
        public Slicer SlicerRight;

        public bool DidCollideBefore { get; set; }
        public bool Alive { get; set; } = true;
        public PlayerDirection Direction { get; set; }

        /// <summary>
        /// The sprite's current width, which a cut or a resize changes.
        /// </summary>
        public float Width => GetComponent<SpriteRenderer>().size.x;

        /// <summary>
        /// Stands still where it is.
        /// </summary>
        public void Idle()
        {
            var body = GetComponent<Rigidbody2D>();
            body.velocity = Vector2.zero;
            body.angularVelocity = 0f;
            body.constraints = RigidbodyConstraints2D.FreezeAll;
        }

        /// <summary>
        /// Turns the collider off so the player drops through every platform; a revive turns it on.
        /// </summary>
        public void Fall()
        {
            GetComponent<BoxCollider2D>().enabled = false;
        }

        /// <summary>
        /// As Platform.Resize, but the collider keeps its height, so it stays a strip along the bottom.
        /// </summary>
        public async void Resize(float width, bool sync = true, float dur = 0.3f)
        {
            var spriteRenderer = GetComponent<SpriteRenderer>();
            for (var elapsed = 0f; !sync && spriteRenderer != null && elapsed <= dur; elapsed += Time.unscaledDeltaTime)
            {
                SetWidth(Mathf.Lerp(spriteRenderer.size.x, width, elapsed / dur));
                await Task.Delay(1);
            }

            SetWidth(width);
        }

        private void SetWidth(float width)
        {
            var spriteRenderer = GetComponent<SpriteRenderer>();
            var boxCollider = GetComponent<BoxCollider2D>();
            if (spriteRenderer != null)
            {
                spriteRenderer.size = new Vector2(width, spriteRenderer.size.y);
            }

            if (boxCollider != null)
            {
                boxCollider.size = new Vector2(width, boxCollider.size.y);
            }
        }
    }
}
