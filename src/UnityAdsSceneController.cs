/*
 * Runs the ad scene. Once the scene has loaded, SetPlacementId stores the placement and queues a
 * ShowUnityAdCommand. Unity Ads then reports the outcome to HandleShowResult, which logs it, marks
 * the game-over controller revived only on a finished video, and closes this scene. Closing,
 * whether from a result or from the close button wired in Init, queues closing of the game-over
 * scene before the base close runs.
 */
using System.Threading.Tasks;
using net.dorrino.scenehandler;
using net.dorrino.stacksmash;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsSceneController : ASceneController<UnityAdsSceneController, UnityAdsSceneView>
{
    private string _placementId;
    
    public UnityAdsSceneController()
    {
            
    }

    public override void Init()
    {
        SceneView.CloseButton.onClick.AddListener(() =>
        {
            Close();
        });
        
        base.Init();
    }
    
    public override Task Close()
    {
        CommandQueue
            .Add(new CloseSceneCommand<GameOverSceneController>())
            .Execute();
        
        return base.Close();
    }
    
    public void HandleShowResult(ShowResult result)
    {
        Debug.Log($"### {result}, {_placementId}");
        
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Video completed - Offer a reward to the player");

                // GameOverSceneController.Close reads this flag and revives the run instead of
                // restarting it, so skipped or failed videos leave it false.
                GameOverSceneController.Get.Revived = true;
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped - Do NOT reward the player");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show");
                break;
        }

        // All three outcomes, and any other value, close the ad scene, so the player always
        // returns through the game-over close.
        Close();
    }

    /// <summary>
    /// The ad is shown once its placement is known: the game-over screen sets it after the load.
    /// </summary>
    public void SetPlacementId(string placementId)
    {
        _placementId = placementId;
        CommandQueue
            .Add(new ShowUnityAdCommand(_placementId))
            .Execute();
    }
}
