namespace net.dorrino.stacksmash
{
    using TMPro;
    using net.dorrino.scenehandler;
    using UnityEngine.UI;
    
    /// <summary>
    /// Inspector references for the level-complete screen.
    /// </summary>
    public class LevelCompleteSceneView : ASceneView<LevelCompleteSceneView, LevelCompleteSceneController>
    {
        public Button ClaimButton;

        public TextMeshProUGUI LevelLabel;
        
        public TextMeshProUGUI RewardLabel;
        
        public Image RewardImage;
    }
}
