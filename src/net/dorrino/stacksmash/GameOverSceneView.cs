/*
 * Holds the game-over screen's buttons and its labels, which UpdateGameOverUiCommand fills. It
 * also holds the progress and revive-timer bar images whose right offsets that command shrinks to
 * show how full each bar is.
 */
namespace net.dorrino.stacksmash
{
    using TMPro;
    using net.dorrino.scenehandler;
    using UnityEngine;
    using UnityEngine.UI;
    
    public class GameOverSceneView : ASceneView<GameOverSceneView, GameOverSceneController>
    {
        public Button ReviveButton; 
        public Button RestartButton; 
        public TextMeshProUGUI Score; 
        public TextMeshProUGUI Level; 
        public TextMeshProUGUI NextLevel; 
        public TextMeshProUGUI MissingXp; 
        public TextMeshProUGUI ReviveLabel; 
        public TextMeshProUGUI RestartLabel; 
        public TextMeshProUGUI RestartInfoLabel; 
        public Image Progress;
        public Image ProgressBack;
        public Image ReviveTimer;
        public Image ReviveTimerBack;
    }
}
