/*
 * Holds the in-game display that commands read and write: score and level labels, the progress
 * bar, the button and settings groups, and the inventory bubble. Awake sets both score labels to 0
 * before the base Awake, so the labels show a number before any score update reaches them.
 */
namespace net.dorrino.stacksmash
{
    using net.dorrino.scenehandler;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class GameUiSceneView : ASceneView<GameUiSceneView, GameUiSceneController>
    {
        public Canvas Canvas;
        
        public Transform ScoreTransform;
        public TextMeshProUGUI ScoreLabel;
        public TextMeshProUGUI HighscoreLabel;
        
        public TextMeshProUGUI CurrentLevelLabel;
        public TextMeshProUGUI NextLevelLabel;
        public TextMeshProUGUI LevelLabel;

        public Image ProgressImage;
        public RectTransform ProgressTransform;
        
        public Transform ButtonsTransform;
        public Button SettingsBtn;
        public Button InventoryBtn;
        
        public Transform SettingsGroup;
        public Button SoundBtn;
        public Button VibrationBtn;

        public BubbleView BubbleView;

        protected override void Awake()
        {
            ScoreLabel.SetText("0");
            HighscoreLabel.SetText("0");
            
            base.Awake();
        }
    }
}
