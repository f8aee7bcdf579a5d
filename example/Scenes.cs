/*
 * Registers a builder for each scene name with Engine, and each builder makes that scene's objects
 * in code. The builders share two helpers. Add makes a plain object with one component. Ui makes a
 * UI object with a RectTransform of the given width and a height of 40. Each builder adds its view
 * component and fills the view's fields with the objects it made, so a field left unset here stays
 * empty for the view. The Start scene holds only its view, and the three ad scenes are all built
 * by WithCloseButton.
 */
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using net.dorrino.stacksmash;
using net.dorrino.utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds each scene as the Unity scene files would: the objects, their components and the
    /// inspector fields that the game reads. The view goes last, since its Awake starts the
    /// controller, which reads the rest of the scene.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Each name maps to a builder. Host.Boot loads "Start" by name, so a renamed scene must
        /// also be renamed where it is loaded.
        /// </summary>
        public static void Register()
        {
            // Start needs no other objects: its scene is only the StartSceneView.
            Engine.RegisterScene("Start", () => new GameObject("StartSceneView").AddComponent<StartSceneView>());
            Engine.RegisterScene("Boot", BuildBoot);
            Engine.RegisterScene("Game", BuildGame);
            Engine.RegisterScene("GameUi", BuildGameUi);
            Engine.RegisterScene("GameOver", BuildGameOver);
            Engine.RegisterScene("LevelComplete", BuildLevelComplete);
            Engine.RegisterScene("Inventory", BuildInventory);
            // The three ad scenes differ only in view type, so each lambda sets that type's own
            // CloseButton field.
            Engine.RegisterScene("UnityAds",
                () => WithCloseButton<UnityAdsSceneView>((view, button) => view.CloseButton = button));
            Engine.RegisterScene("FyberVideo",
                () => WithCloseButton<FyberVideoSceneView>((view, button) => view.CloseButton = button));
            Engine.RegisterScene("FyberInterstitial",
                () => WithCloseButton<FyberInterstitialSceneView>((view, button) => view.CloseButton = button));
        }

        /// <summary>
        /// The Boot scene has a camera, a loading UI with a Loader bar, a label and a Spinner, and
        /// a BootCycleBehaviour. BootSceneView is given the camera and the loading UI root, not the
        /// Loader itself.
        /// </summary>
        private static void BuildBoot()
        {
            var cam = Add<Camera>("BootCamera");
            var loadingUi = new GameObject("LoadingUi");
            var loader = loadingUi.AddComponent<Loader>();
            // The bar is 400 wide and the label 80. Ui sets both widths, and both are 40 high.
            loader.Bar = Ui<Image>("LoaderBar", loadingUi.transform, 400f);
            loader.Label = Ui<Text>("LoaderLabel", loadingUi.transform, 80f);
            Add<Spinner>("Spinner", loadingUi.transform);
            Add<BootCycleBehaviour>("BootCycle");
            var view = Add<BootSceneView>("BootSceneView");
            view.Cam = cam;
            view.LoadingUi = loadingUi;
        }

        /// <summary>
        /// The Game scene has a camera carrying ProCamera2D, shake, blur and CameraUtil; the player
        /// with its collider and slicers; and the spawner with its inactive prefabs. GameSceneView
        /// links them all, and the spawner links back to the view.
        /// </summary>
        private static void BuildGame()
        {
            var camera = Add<Camera>("GameCamera");
            var proCamera = camera.gameObject.AddComponent<ProCamera2D>();
            camera.gameObject.AddComponent<ProCamera2DShake>();
            var blur = camera.gameObject.AddComponent<BlurEffect>();
            // The blur starts disabled and is handed to the view as BoxBlur.
            blur.enabled = false;

            var player = Add<Player>("Player");
            var playerRenderer = player.gameObject.AddComponent<SpriteRenderer>();
            playerRenderer.drawMode = SpriteDrawMode.Sliced;
            var playerCollider = player.gameObject.AddComponent<BoxCollider2D>();
            // The collider is a thin strip 1 wide and 0.1 high. It is centred 0.45 below the
            // object's centre, so it spans -0.5 to -0.4, the bottom of a unit-high body, and
            // contacts happen at the feet.
            playerCollider.size = new Vector2(1f, 0.1f);
            playerCollider.offset = new Vector2(0f, -0.45f);
            // RestartGame puts the player back at this same position.
            player.transform.position = GameConstants.InitialPlayerPosition;
            var addOn = Add<PlayerAddOn>("AddOn", player.transform);
            addOn.GooglyEyes = new GameObject("GooglyEyes");
            addOn.GooglyEyes.transform.SetParent(addOn.transform);
            // The googly eyes start hidden under the add-on.
            addOn.GooglyEyes.SetActive(false);
            (player.SlicerLeft, player.SlicerRight) = AddSlicers(player.transform);

            var spawner = Add<PlatformSpawner>("PlatformSpawner");
            spawner.GameConfig = ScriptableObject.CreateInstance<GameConfig>();
            // Prefabs are assets in Unity; here they wait under an inactive holder.
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            // All four prefabs are built the same way; only their names and the spawner fields
            // they fill tell them apart.
            spawner.PlatformPrefab = PlatformPrefab("Platform", prefabs.transform);
            spawner.PlatformBlockerRotatePrefab = PlatformPrefab("PlatformBlockerRotate", prefabs.transform);
            spawner.PlatformBlockerHorizontalPrefab = PlatformPrefab("PlatformBlockerHorizontal", prefabs.transform);
            spawner.PlatformBlockerVerticalPrefab = PlatformPrefab("PlatformBlockerVertical", prefabs.transform);

            // The view gets the player, the spawner, the ProCamera2D and the blur. CameraUtil is
            // added to the camera object here, after the view exists.
            var view = Add<GameSceneView>("GameSceneView");
            view.Player = player;
            view.PlatformSpawner = spawner;
            view.Cam = proCamera;
            view.CamUtil = camera.gameObject.AddComponent<CameraUtil>();
            view.BoxBlur = blur;
            // The spawner gets the view back as Game, which closes the two-way link.
            spawner.Game = view;
        }

        /// <summary>
        /// The sprite size and the collider size are both 1 by 0.25, so the drawn shape and the
        /// solid shape match. Host.Land reads a platform's top from its renderer bounds.
        /// </summary>
        private static GameObject PlatformPrefab(string name, Transform parent)
        {
            var platform = Add<Platform>(name, parent);
            platform.gameObject.AddComponent<SpriteRenderer>().drawMode = SpriteDrawMode.Sliced;
            platform.GetComponent<SpriteRenderer>().size = new Vector2(1f, 0.25f);
            platform.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1f, 0.25f);
            (platform.SlicerLeft, platform.SlicerRight) = AddSlicers(platform.transform);
            return platform.gameObject;
        }

        /// <summary>
        /// This makes two Slicers under the owner. Only the left one gets Left set, so that flag
        /// alone tells the sides apart. The pair is returned for a tuple assignment into SlicerLeft
        /// and SlicerRight.
        /// </summary>
        private static (Slicer, Slicer) AddSlicers(Transform owner)
        {
            var left = Add<Slicer>("SlicerLeft", owner);
            left.Left = true;
            return (left, Add<Slicer>("SlicerRight", owner));
        }

        /// <summary>
        /// All of the game UI sits under one Canvas. The inventory button carries the BubbleView.
        /// The progress Image is 400 wide, inside a 400-wide back.
        /// </summary>
        private static void BuildGameUi()
        {
            var root = new GameObject("GameUiSceneView");
            var canvas = Add<Canvas>("Canvas", root.transform);
            // Score is a plain Transform with no RectTransform, and it holds both score labels.
            var score = new GameObject("Score").transform;
            score.SetParent(canvas.transform);
            var progress = Ui<Image>("ProgressBack", canvas.transform, 400f);
            var buttons = new GameObject("Buttons").transform;
            buttons.SetParent(canvas.transform);
            var inventoryButton = Ui<Button>("InventoryBtn", buttons);
            var bubble = Add<BubbleView>("Bubble", inventoryButton.transform);
            bubble.Label = Ui<TextMeshProUGUI>("BubbleLabel", bubble.transform);
            // The settings group holds the sound and vibration buttons that are made below.
            var settings = new GameObject("Settings").transform;
            settings.SetParent(canvas.transform);

            // The view is added before most of its labels exist; those labels are made as each
            // field is filled.
            var view = root.AddComponent<GameUiSceneView>();
            view.Canvas = canvas;
            view.ScoreTransform = score;
            view.ScoreLabel = Ui<TextMeshProUGUI>("ScoreLabel", score);
            view.HighscoreLabel = Ui<TextMeshProUGUI>("HighscoreLabel", score);
            view.CurrentLevelLabel = Ui<TextMeshProUGUI>("CurrentLevelLabel", canvas.transform);
            view.NextLevelLabel = Ui<TextMeshProUGUI>("NextLevelLabel", canvas.transform);
            view.LevelLabel = Ui<TextMeshProUGUI>("LevelLabel", canvas.transform);
            view.ProgressTransform = progress.GetComponent<RectTransform>();
            view.ProgressImage = Ui<Image>("Progress", progress.transform, 400f);
            view.ButtonsTransform = buttons;
            view.SettingsBtn = Ui<Button>("SettingsBtn", buttons);
            view.InventoryBtn = inventoryButton;
            view.SettingsGroup = settings;
            view.SoundBtn = Ui<Button>("SoundBtn", settings);
            view.VibrationBtn = Ui<Button>("VibrationBtn", settings);
            view.BubbleView = bubble;
        }

        /// <summary>
        /// The revive and restart labels sit inside their buttons. The revive timer sits inside its
        /// back, which sits inside the revive button. Progress sits inside a 480-wide back.
        /// </summary>
        private static void BuildGameOver()
        {
            var root = new GameObject("GameOverSceneView");
            var canvas = Add<Canvas>("Canvas", root.transform).transform;
            var view = root.AddComponent<GameOverSceneView>();
            view.ReviveButton = Ui<Button>("ReviveButton", canvas);
            view.RestartButton = Ui<Button>("RestartButton", canvas);
            view.Score = Ui<TextMeshProUGUI>("Score", canvas);
            view.Level = Ui<TextMeshProUGUI>("Level", canvas);
            view.NextLevel = Ui<TextMeshProUGUI>("NextLevel", canvas);
            view.MissingXp = Ui<TextMeshProUGUI>("MissingXp", canvas);
            view.ReviveLabel = Ui<TextMeshProUGUI>("ReviveLabel", view.ReviveButton.transform);
            view.RestartLabel = Ui<TextMeshProUGUI>("RestartLabel", view.RestartButton.transform);
            view.RestartInfoLabel = Ui<TextMeshProUGUI>("RestartInfoLabel", view.RestartButton.transform);
            view.ProgressBack = Ui<Image>("ProgressBack", canvas, 480f);
            view.Progress = Ui<Image>("Progress", view.ProgressBack.transform, 480f);
            view.ReviveTimerBack = Ui<Image>("ReviveTimerBack", view.ReviveButton.transform, 480f);
            view.ReviveTimer = Ui<Image>("ReviveTimer", view.ReviveTimerBack.transform, 480f);
        }

        /// <summary>
        /// The LevelComplete scene has a claim button, level and reward labels, and a reward image
        /// 200 wide.
        /// </summary>
        private static void BuildLevelComplete()
        {
            var root = new GameObject("LevelCompleteSceneView");
            var canvas = Add<Canvas>("Canvas", root.transform).transform;
            var view = root.AddComponent<LevelCompleteSceneView>();
            view.ClaimButton = Ui<Button>("ClaimButton", canvas);
            view.LevelLabel = Ui<TextMeshProUGUI>("LevelLabel", canvas);
            view.RewardLabel = Ui<TextMeshProUGUI>("RewardLabel", canvas);
            view.RewardImage = Ui<Image>("RewardImage", canvas, 200f);
        }

        /// <summary>
        /// Loot entries come from LootPrefab, a button with a label kept under an inactive holder.
        /// Host.InventoryEntry later finds the entries' buttons by their order under Content.
        /// </summary>
        private static void BuildInventory()
        {
            var root = new GameObject("InventorySceneView");
            var canvas = Add<Canvas>("Canvas", root.transform).transform;
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            var loot = Ui<Button>("Loot", prefabs.transform);
            Ui<TextMeshProUGUI>("LootLabel", loot.transform);

            var view = root.AddComponent<InventorySceneView>();
            view.CloseButton = Ui<Button>("CloseButton", canvas);
            view.CoinLabel = Ui<TextMeshProUGUI>("CoinLabel", canvas);
            // Content is a VerticalLayoutGroup, so entries stack in child order.
            view.ContentGroup = Ui<VerticalLayoutGroup>("Content", canvas);
            view.LootPrefab = loot.gameObject;
        }

        /// <summary>
        /// Builds an ad scene: a root named after the view type, holding a Canvas and a
        /// CloseButton. The caller's setter assigns the button, because Component has no
        /// CloseButton field.
        /// </summary>
        private static void WithCloseButton<TView>(Action<TView, Button> setCloseButton) where TView : Component
        {
            var root = new GameObject(typeof(TView).Name);
            var canvas = Add<Canvas>("Canvas", root.transform).transform;
            // The view component is added before the button is made, and the setter then receives
            // both.
            setCloseButton(root.AddComponent<TView>(), Ui<Button>("CloseButton", canvas));
        }

        /// <summary>
        /// A new object's local transform is at zero. Passing false to SetParent keeps those local
        /// values, so the object sits at its parent's origin, or at the world origin when the
        /// parent is null.
        /// </summary>
        private static T Add<T>(string name, Transform parent = null) where T : Component
        {
            var gameObject = new GameObject(name);
            gameObject.transform.SetParent(parent, false);
            return gameObject.AddComponent<T>();
        }

        /// <summary>
        /// A UI object: a RectTransform of the given width and the component.
        /// </summary>
        private static T Ui<T>(string name, Transform parent, float width = 100f) where T : Component
        {
            var gameObject = new GameObject(name);
            // The RectTransform replaces the object's Transform. Every UI object is 40 high, and
            // its width comes from the caller, 100 by default.
            gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(width, 40f);
            gameObject.transform.SetParent(parent, false);
            return gameObject.AddComponent<T>();
        }
    }
}
