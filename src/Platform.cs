/*
 * Handles a player landing on a platform and picks one of three outcomes: a centred hit, an
 * off-centre hit that trims both bodies, or a miss that ends the game. OnCollisionEnter2D measures
 * the horizontal offset and stores it, with the resulting overlap width, in _offset and _cutWidth.
 * On a trim it runs both slicer pairs. The async slice handlers read those fields after waiting
 * for the end of the frame, rebuild each kept half as a sliced sprite with a box collider, and
 * turn the cut-off half into falling debris. Width changes reach the other platforms through the
 * spawner, and Resize applies them at once or over time.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using net.dorrino.stacksmash;
using UnitySpriteCutter;
using UnityEngine;
using Object = UnityEngine.Object;
using net.dorrino.utils;
using UnityEngine.U2D;

[DisallowMultipleComponent]
[RequireComponent(typeof(Visibility))]
public class Platform : MonoBehaviour
{
    /// <summary>
    /// Reassigned by the spawner's SetSprite. The slice handlers draw every kept and cut-off piece,
    /// the player's included, with this sprite.
    /// </summary>
    public Sprite PlatformSprite { get; set; }
    public int PlatformNum { get; private set; }
    public bool LeftPosition { get; private set; }
    /// <summary>
    /// Largest absolute landing offset that still counts as centred. The spawner copies its current
    /// value once, when the platform is created.
    /// </summary>
    public float Threshold { private get; set; }
    /// <summary>
    /// Invoked only when a landing misses and the player is still alive.
    /// </summary>
    public System.Action GameOverAction;
    /// <summary>
    /// Slicers on this platform. SlicePlayer runs them, so they cut the player, while the player's
    /// own slicers cut the platform.
    /// </summary>
    public Slicer SlicerLeft;
    public Slicer SlicerRight;

    private GameSceneView _game;

    private int _rotationMultiplier;
    private int _trashVelocity;
    private Vector3 _randomRotation;

    /// <summary>
    /// Both values are set on each landing and read by the slice handlers after their end-of-frame
    /// wait, so the handlers see whatever the latest landing stored.
    /// </summary>
    private float _offset;
    private float _cutWidth;

    /// <summary>
    /// Must run before the first collision, because OnCollisionEnter2D reads _game. The spawner
    /// calls it right after instantiating the prefab.
    /// </summary>
    public void Init(GameSceneView game, int platformNum, bool left, Sprite sprite)
    {
        PlatformSprite = sprite;
        gameObject.name = $"platform_{platformNum}";
        gameObject.GetComponent<SpriteRenderer>().sprite = sprite;
        _game = game;
        PlatformNum = platformNum;
        LeftPosition = left;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // Bodies still moving upward pass through without being judged; only a descending or
        // resting body counts as a landing.
        if (other.gameObject.GetComponent<Rigidbody2D>().velocity.y > 0)
        {
            return;
        }

        float xDiff = Mathf.Abs(transform.position.x - other.transform.position.x);

        //player around middle but on different sides - movement between
        if (xDiff > _game.PlatformSpawner.CurrentWidth)
        {
            // A body farther away horizontally than the current width gets an extra 10 units per
            // second of downward speed and is not judged.
            other.gameObject.GetComponent<Rigidbody2D>().velocity += new Vector2(0.0f, -10.0f);
            return;
        }

        var player = other.gameObject.GetComponent<Player>();
        var platformX = gameObject.transform.position.x;
        var platformY = gameObject.transform.position.y;
        // Half heights are used so the player's bottom edge can be stood on the platform's top
        // edge.
        var playerHeight = player.GetComponent<SpriteRenderer>().bounds.size.y / 2f;
        var platformHeight = gameObject.GetComponent<SpriteRenderer>().bounds.size.y / 2f;
        var playerX = other.gameObject.transform.position.x;
        var playerY = other.gameObject.transform.position.y;

        //last played in relation to platform
        _offset = platformX - playerX;
        // Positive when the player lands left of centre. Only that side is capped at 0.85, so a
        // player 1.2 to the left counts as 0.85 while one 1.2 to the right keeps -1.2.
        _offset = Mathf.Min(0.85f, _offset);

        //cut width positive
        _cutWidth = Mathf.Max(GameConstants.PlayerMinWidth,
            GetComponent<SpriteRenderer>().bounds.size.x - Mathf
                .Abs(_offset));

        // Worked example: a platform 2 wide with the player 0.5 left of centre gives _offset 0.5
        // and _cutWidth 1.5. With Threshold 0.2 that landing is off-centre and the overlap becomes
        // 1.5 wide.
        bool offCentre = Mathf.Abs(_offset) > Threshold;
        Log.Print($">>> Threshold: {Threshold}, _cutWidth: {_cutWidth}", Log.Magenta);
        
        if (offCentre)
        {
            DebugDisplay.Get.Show("HIT", "MISS");

            // The camera shakes only after the player's first recorded landing, so the opening
            // contact is quiet.
            if (player.DidCollideBefore)
            {
                _game.Cam.GetComponent<ProCamera2DShake>().Shake(0.2f, new Vector2(0.5f, 0.5f), 10, 0.1f, -1f,
                    default(Vector3), 0.1f, false);
            }

            player.Idle();

            //cut player and platform with slicer, delete missmatched parts
            if (_cutWidth > GameConstants.PlayerMinWidth)
            {
                // Because _cutWidth is floored at PlayerMinWidth, reaching here means the overlap
                // exceeded the minimum; an overlap at or below it ends the game. The player keeps
                // its own x and is set on top of the platform before slicing.
                player.transform.position = new Vector3(playerX, platformY + platformHeight + playerHeight,
                    player.transform.position.z);
                SlicePlayer();
                SlicePlatform(player);

                // Every other tracked platform, including those not yet reached, shrinks to the new
                // width so later landings use the narrower size.
                _game.PlatformSpawner.ResizePlatforms(_cutWidth, platform: this);
                // Updated after resizing so later side checks and newly spawned platforms use the
                // trimmed width.
                _game.PlatformSpawner.CurrentWidth = _cutWidth;
            }
            //no intersection - game over
            else
            {
                // A miss: the player drops and spins away, and the method returns before the
                // bad-hit bookkeeping below.
                player.Fall();
                player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -5); // -11 kills parallax
                player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                // Negative angular velocity is clockwise in Unity 2D, so a player right of centre
                // tips away to the right and one left of centre tips to the left.
                player.GetComponent<Rigidbody2D>().angularVelocity = playerX > platformX ? -250 : 250;

                if (player.Alive)
                {
                    GameOverAction();
                }

                Log.Print("GAME OVER DUDE", Log.Yellow);
                return;
            }

            // Reached only after a successful trim, so any off-centre landing that survives breaks
            // the perfect-hit streak.
            _game.ResetPerfectHits();
            _game.BadHitAction(PlatformNum);
        }
        else
        {
            // A centred landing snaps the player onto the platform's x, removing the small offset
            // entirely.
            player.transform.position = new Vector3(platformX, platformY + platformHeight + playerHeight,
                player.transform.position.z);
            // The game decides whether this centred hit is perfect; the platform only reacts to
            // its answer.
            var perfectHit = _game.PerfectHit();

            if (perfectHit)
            {
                DebugDisplay.Get.Show("HIT", "PERFECT");

                var maxWidth = _game.PlatformSpawner.GameConfig.PlayerMaxWidth;
                // Growth is multiplicative and capped by the configured maximum. No platform is
                // excluded here, so this one animates to the new width too.
                var newWidth = Mathf.Min(maxWidth, player.Width * GameConstants.PlayerGrowth);

                player.Resize(newWidth, false, 0.3f);
                _game.PlatformSpawner.ResizePlatforms(newWidth, sync: false);
                _game.PlatformSpawner.CurrentWidth = newWidth;
                _game.PerfectHitAction(PlatformNum);
            }
            else
            {
                DebugDisplay.Get.Show("HIT", "NORMAL");
                _game.HitAction(PlatformNum);
            }
            
            // The white camera fade joins the shake only for a perfect hit after the first
            // landing.
            if (player.DidCollideBefore)
            {
                _game.Cam.GetComponent<ProCamera2DShake>().Shake(0.2f, new Vector2(0.5f, 0.5f), 10, 0.1f, -1f,
                    default(Vector3), 0.1f, false);

                if (perfectHit)
                {
                    _game.CamUtil.FadeCamColor(Color.white, 0.8f);
                }
            }

            player.Idle();
            // Set last, so the shake checks above see false on the very first landing.
            player.DidCollideBefore = true;
        }
    }

    private void SlicePlatform(Player player)
    {
        // Each slicer's result is matched, and when it yields output it is handed on with the side
        // flag that decides which way the pieces shift.
        player.SlicerLeft.Slice().Match(o => HandlePlatformSlices(o, true), null);
        player.SlicerRight.Slice().Match(o => HandlePlatformSlices(o, false), null);
    }

    private void SlicePlayer()
    {
        SlicerLeft.Slice().Match(o => HandlePlayerSlices(o, true), null);
        SlicerRight.Slice().Match(o => HandlePlayerSlices(o, false), null);
    }

    /// <summary>
    /// Keeps the first half as the trimmed platform and turns the second into debris. The debris
    /// loses its physics parts and changes layer before the wait so it stops colliding. After the
    /// frame ends, both halves swap their mesh pieces for a sliced SpriteRenderer.
    /// </summary>
    private async void HandlePlatformSlices(SpriteCutterOutput output, bool left)
    {
        var firstSideGameObject = output.firstSideGameObject;
        var secondSideGameObject = output.secondSideGameObject;

        secondSideGameObject.layer = LayerMask.NameToLayer("Trash");
        Destroy(secondSideGameObject.GetComponent<Rigidbody2D>());
        Destroy(secondSideGameObject.GetComponent<PolygonCollider2D>());

        //wait for frame to allow for change of layer and subsequent layer based collider reset
        await new WaitForEndOfFrame();

        DestroyImmediate(firstSideGameObject.GetComponent<Mesh>());
        DestroyImmediate(firstSideGameObject.GetComponent<MeshRenderer>());
        DestroyImmediate(firstSideGameObject.GetComponent<MeshFilter>());
        DestroyImmediate(firstSideGameObject.GetComponent<PolygonCollider2D>());
        // Platform pieces are 0.25 high, and the kept piece is exactly _cutWidth wide.
        var shape = new Vector2(_cutWidth, 0.25f);

        // platform stays, crop size and shape
        var firstSideBoxCollider = firstSideGameObject.AddComponent<BoxCollider2D>();
        firstSideBoxCollider.usedByEffector = true;
        firstSideBoxCollider.size = shape;

        var firstSideRenderer = firstSideGameObject.AddComponent<SpriteRenderer>();
        firstSideRenderer.sprite = PlatformSprite;
        firstSideRenderer.drawMode = SpriteDrawMode.Sliced;
        firstSideRenderer.size = shape;

        var position = firstSideGameObject.transform.position;

        // The kept half moves by half the offset. With _offset 0.5 it shifts 0.25 right on the
        // left cut and 0.25 left on the right cut.
        var offset = left
            ? Mathf.Abs(_offset / 2)
            : (-1 * Mathf.Abs(_offset / 2));

        firstSideGameObject.transform.position = new Vector3(position.x + offset, position.y, position.z);

        //trash stays, crop size and shape
        DestroyImmediate(secondSideGameObject.GetComponent<Mesh>());
        DestroyImmediate(secondSideGameObject.GetComponent<MeshRenderer>());
        DestroyImmediate(secondSideGameObject.GetComponent<MeshFilter>());
        DestroyImmediate(secondSideGameObject.GetComponent<PolygonCollider2D>());
        secondSideGameObject.AddComponent<DestroyInvisible>();

        var secondSideRenderer = secondSideGameObject.AddComponent<SpriteRenderer>();
        secondSideRenderer.sprite = PlatformSprite;
        secondSideRenderer.drawMode = SpriteDrawMode.Sliced;
        // The debris is as wide as the removed strip, |_offset|, and moves half of _cutWidth away
        // from its slice position, 0.75 for a cut width of 1.5.
        secondSideRenderer.size = new Vector2(Mathf.Abs(_offset), 0.25f);

        var secondSideOffset = left
            ? (_cutWidth / 2)
            : (-1 * _cutWidth / 2);

        var secondPos = secondSideGameObject.transform.position;

        secondSideGameObject.transform.position = new Vector3(secondPos.x - secondSideOffset, position.y, position.z);

        // A new Rigidbody2D gives the debris a slow fall and a slight spin whose direction depends
        // on the side.
        var secondSideComponent = secondSideGameObject.AddComponent<Rigidbody2D>();
        secondSideComponent.velocity = new Vector2(0, -1); // was 0. -11 kills parallax
        secondSideComponent.angularVelocity += left
            ? -10
            : 10;
    }

    /// <summary>
    /// Player counterpart of HandlePlatformSlices, with pieces 1 unit tall. Here the debris only
    /// changes layer before the wait.
    /// </summary>
    private async void HandlePlayerSlices(SpriteCutterOutput output, bool left)
    {
        var firstSideGameObject = output.firstSideGameObject;
        var secondSideGameObject = output.secondSideGameObject;

        secondSideGameObject.layer = LayerMask.NameToLayer("Trash");

        //wait for frame to allow for change of layer and subsequent layer based collider reset
        await new WaitForEndOfFrame();

        DestroyImmediate(firstSideGameObject.GetComponent<Mesh>());
        DestroyImmediate(firstSideGameObject.GetComponent<MeshRenderer>());
        DestroyImmediate(firstSideGameObject.GetComponent<MeshFilter>());
        DestroyImmediate(firstSideGameObject.GetComponent<PolygonCollider2D>());

        var firstSideRenderer = firstSideGameObject.AddComponent<SpriteRenderer>();
        firstSideRenderer.sprite = PlatformSprite;
        firstSideRenderer.drawMode = SpriteDrawMode.Sliced;

        var shape = new Vector2(_cutWidth, 1f);
        firstSideRenderer.size = shape;

        var firstSideObjectPosition = firstSideGameObject.transform.position;

        // The shift uses the signed _offset for both sides, so a positive offset moves the kept
        // half right and a negative one moves it left.
        firstSideGameObject.transform.position =
            new Vector3(firstSideObjectPosition.x + (_offset / 2), firstSideObjectPosition.y,
                firstSideObjectPosition.z);

        var firstSideBoxCollider = firstSideGameObject.AddComponent<BoxCollider2D>();
        // Only a thin strip at the bottom collides: 0.1 high centred at -0.45, spanning -0.5 to
        // -0.4 of the 1-unit piece.
        var boxSize = new Vector2(shape.x, 0.1f);
        firstSideBoxCollider.size = boxSize;
        firstSideBoxCollider.offset = new Vector2(0f, -0.45f);


        DestroyImmediate(secondSideGameObject.GetComponent<Mesh>());
        DestroyImmediate(secondSideGameObject.GetComponent<MeshRenderer>());
        DestroyImmediate(secondSideGameObject.GetComponent<MeshFilter>());
        DestroyImmediate(secondSideGameObject.GetComponent<PolygonCollider2D>());
        secondSideGameObject.AddComponent<DestroyInvisible>();

        var secondSideRenderer = secondSideGameObject.AddComponent<SpriteRenderer>();
        secondSideRenderer.sprite = PlatformSprite;
        secondSideRenderer.drawMode = SpriteDrawMode.Sliced;
        secondSideRenderer.size = new Vector2(Mathf.Abs(_offset), 1f);

        // Signs are the reverse of the platform case, so player debris moves and spins the
        // opposite way from platform debris cut on the same side.
        var secondSideOffset = left
            ? (-1 * _cutWidth / 2)
            : (_cutWidth / 2);

        var secondSideObjectPosition = secondSideGameObject.transform.position;

        // The debris takes the kept piece's original y and z rather than its own.
        secondSideGameObject.transform.position =
            new Vector3(secondSideObjectPosition.x - secondSideOffset, firstSideObjectPosition.y,
                firstSideObjectPosition.z);

        var secondSideComponent = secondSideGameObject.AddComponent<Rigidbody2D>();
        secondSideComponent.velocity = new Vector2(0, -1); // was 0. -11 kills parallax
        secondSideComponent.angularVelocity += left
            ? 10
            : -10;
    }

    /// <summary>
    /// With sync, the sprite and collider take the new width at once. Otherwise the loop eases
    /// toward it: each pass re-reads the current size and lerps by elapsed/dur, so at elapsed 0.15
    /// of 0.3 it covers half the remaining gap. Unscaled time keeps the animation running while the
    /// time scale is zero, and the final assignments land exactly on the target.
    /// </summary>
    public async void Resize(float width, bool sync = true, float dur = 0.3f)
    {
        var spriteRendererComponent = GetComponent<SpriteRenderer>();
        var boxColliderComponent = GetComponent<BoxCollider2D>();

        var partialSize = spriteRendererComponent.size;

        // Only the width changes; the height comes from the renderer and is applied to the
        // collider as well.
        var newSize = new Vector2(width, partialSize.y);

        if (sync)
        {
            spriteRendererComponent.size = newSize;
            boxColliderComponent.size = newSize;
            return;
        }

        float elapsed = 0;

        // Unity's null check also catches a destroyed renderer, ending the loop if the platform
        // goes away mid-animation.
        while (spriteRendererComponent != null && elapsed <= dur)
        {
            partialSize = spriteRendererComponent.size;

            newSize = new Vector2(width, partialSize.y);

            var evaluatedSize = Vector2.Lerp(partialSize, newSize, elapsed / dur);

            if (spriteRendererComponent != null)
            {
                spriteRendererComponent.size = evaluatedSize;
            }

            if (boxColliderComponent != null)
            {
                boxColliderComponent.size = evaluatedSize;
            }

            elapsed += Time.unscaledDeltaTime;
            // Yields between steps so the animation spreads over frames instead of blocking.
            await System.Threading.Tasks.Task.Delay(1);
        }

        if (spriteRendererComponent != null)
        {
            spriteRendererComponent.size = newSize;
        }

        if (boxColliderComponent != null)
        {
            boxColliderComponent.size = newSize;
        }
    }
}
