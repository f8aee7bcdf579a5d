/*
 * Spawns a level's platforms one per frame and keeps the list used to resize, find and re-skin
 * them. Initialize sets the width, start position and target count, and Restart builds the
 * weighted prefab pool and unpauses. Update places nothing until SetSprite has supplied a sprite,
 * and Ready turns true once the target count is reached. Each new platform rises about 2 units
 * above the previous one and alternates between an x near 0 and one set by the screen width.
 */
using System;
using System.Collections.Generic;
using Extensions;
using net.dorrino.utils;
using UnityEngine;
using UnityEngine.U2D;
using Random = UnityEngine.Random;

namespace net.dorrino.stacksmash
{
    public class PlatformSpawner : MonoBehaviour
    {
        /// <summary>
        /// Handed to every created platform, which invokes it on a fatal miss.
        /// </summary>
        public Action GameOverAction;

        /// <summary>
        /// Given to new platforms and used by Platform to detect side passes. Platforms also write
        /// it after trims and perfect hits.
        /// </summary>
        public float CurrentWidth { get; set; }
        /// <summary>
        /// Copied into each platform when it is created, so a change affects only platforms spawned
        /// afterwards.
        /// </summary>
        public float CurrentThreshold { get; set; }
        public GameSceneView Game;
        public GameConfig GameConfig;

        public GameObject PlatformPrefab;
        public GameObject PlatformBlockerRotatePrefab;
        public GameObject PlatformBlockerHorizontalPrefab;
        public GameObject PlatformBlockerVerticalPrefab;

        private Sprite PlatformSprite { get; set; }
        private Sprite PlayerSprite { get; set; }
        private List<Platform> _platforms;

        private bool _paused;

        /// <summary>
        /// Position saved for the next platform; each platform is placed at the value computed on
        /// the previous call.
        /// </summary>
        private float _lastX;
        private float _lastY;

        private int _platformCounter;
        /// <summary>
        /// Target count set by Initialize. Place stops creating once _platformCounter reaches it.
        /// </summary>
        private int _platformLevelNum;
        public bool Ready { get; private set; }
        private WeightedRandomizer<GameObject> _randomizer;

        private void Awake()
        {
            _platforms = new List<Platform>();
        }

        /// <summary>
        /// Chooses where the following platform goes and flips on each placement. Restart resets it
        /// to false.
        /// </summary>
        private bool _left;

        private void Update()
        {
            // No platforms spawn until SetSprite has been called.
            if (PlatformSprite == null)
            {
                return;
            }

            if (!_paused)
            {
                Place();
            }
        }

        private void Place()
        {
            if (Game == null)
            {
                return;
            }

            // Checked before creating, so Ready becomes true on the frame after the last platform
            // is made and stays true until Initialize resets the counter.
            Ready = _platformCounter == _platformLevelNum;

            if (_platformCounter >= _platformLevelNum)
            {
                return;
            }

            var newPlatform = CreatePlatform();
            _platforms.Add(newPlatform);

            //last position
            var lastX = _lastX;
            var lastY = _lastY;

            //newX
            var xOffset = Random.Range(-0.5f, 0.5f);
            var yOffset = Random.Range(-0.25f, 0.25f);
            
            // Example with WorldScreen.Width 6: a right-hand x falls in 4.5 ± 0.5 and a left-hand
            // x in -0.5 to 0.5, while y rises 1.75 to 2.25 per platform.
            _lastX = _left
                ? xOffset
                : (3f + WorldScreen.Width) / 2 + xOffset;
            
            _lastY = lastY + 2f + yOffset;
            _left = !_left;
            // Uses the position saved on the previous call, so the first platform after Initialize
            // sits at the origin.
            newPlatform.transform.position = new Vector3(lastX, lastY);
        }

        private Platform CreatePlatform()
        {
            _platformCounter++;

            // The first platform is always the plain prefab and later ones come from the weighted
            // pool, so Restart must have run before a second platform is created.
            var prefab = _platformCounter == 1 ? PlatformPrefab : _randomizer.TakeOne();
            var platform = Instantiate(original: prefab, transform, false);

            var component = platform.GetComponent<Platform>();

            component.Init(Game, _platformCounter, _left, PlatformSprite);

            // Resized at once to the current width so it matches the platforms already spawned.
            component.Resize(CurrentWidth);
            component.GameOverAction = GameOverAction;
            component.Threshold = CurrentThreshold;

            return platform.GetComponent<Platform>();
        }

        public void Initialize(int platformNum)
        {
            // Does not touch _left or the prefab pool; Restart sets those.
            CurrentWidth = GameConstants.InitialPlayerWidth;
            _lastX = 0;
            _lastY = 0;
            _platforms.Clear();
            _platformCounter = 0;
            _platformLevelNum = platformNum;
        }

        public void Restart()
        {
            var dict = new Dictionary<GameObject, float>();
            dict.Add(PlatformPrefab, GameConstants.PlatformWeight);
            var level = PlayerService.Get.PlayerData.Level;
            // Each level threshold is checked on its own, so a high enough level adds all three
            // blocker prefabs, each with the same weight, beside the plain one. Dictionary.Add
            // throws if two qualifying fields hold the same prefab.
            if (level >= GameConstants.PlatformHorizontalBlockerLevel)
            {
                dict.Add(PlatformBlockerHorizontalPrefab, GameConstants.BlockerPlatformWeight);
            }

            if (level >= GameConstants.PlatformRotateBlockerLevel)
            {
                dict.Add(PlatformBlockerRotatePrefab, GameConstants.BlockerPlatformWeight);
            }

            if (level >= GameConstants.PlatformVerticalBlockerLevel)
            {
                dict.Add(PlatformBlockerVerticalPrefab, GameConstants.BlockerPlatformWeight);
            }

            _randomizer = new WeightedRandomizer<GameObject>(dict);

            _left = false;
            transform.Clear();
            Unpause();
        }

        private void Pause()
        {
            _paused = true;
        }

        private void Unpause()
        {
            _paused = false;
        }

        public void AddPlatform(Platform platform)
        {
            _platforms.Add(platform);
        }

        public void RemovePlatform(Platform platform)
        {
            _platforms.Remove(platform);
        }

        /// <summary>
        /// Every tracked platform but the given one (a cut platform sizes itself) is resized.
        /// </summary>
        public void ResizePlatforms(float width, bool sync = true, float dur = 0.5f, Platform platform = null)
        {
            for (int i = 0; i < _platforms.Count; i++)
            {
                Platform p = _platforms[i];
                if (p == platform)
                {
                    continue;
                }

                // Passes sync and duration through unchanged. A perfect hit passes no exclusion,
                // so every tracked platform animates.
                p.Resize(width: width, sync: sync, dur: dur);
            }
        }

        /// <summary>
        /// Returns the first tracked platform with that number, or None when none matches.
        /// </summary>
        public Util.Option<Platform> PlatformWithNum(int platformNum)
        {
            foreach (var platform in _platforms)
            {
                if (platform.PlatformNum == platformNum)
                {
                    return Util.Option.Create(platform);
                }
            }

            return Util.Option<Platform>.None;
        }

        /// <summary>
        /// Sets the sprite and immediately re-skins every tracked platform at CurrentWidth. The
        /// first call is what lets Update start spawning.
        /// </summary>
        public void SetSprite(Sprite sprite)
        {
            PlayerSprite = sprite;
            PlatformSprite = sprite;

            foreach (var platform in _platforms)
            {
                var spriteRenderer = platform.GetComponent<SpriteRenderer>();
                var boxCollider2D = platform.GetComponent<BoxCollider2D>();
                var partialSize = spriteRenderer.size;
                var newSize = new Vector2(CurrentWidth, partialSize.y);

                spriteRenderer.sprite = sprite;
                spriteRenderer.size = newSize;
                boxCollider2D.size = newSize;

                platform.PlatformSprite = sprite;
            }
        }
    }
}
