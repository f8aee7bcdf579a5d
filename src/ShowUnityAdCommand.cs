/*
 * Asks Unity Ads to show the stored placement and sends the result to HandleShowResult on the
 * current UnityAdsSceneController, which must exist when Execute runs.
 */
using UnityEngine.Advertisements;
using net.dorrino.scenehandler;

public class ShowUnityAdCommand : ASyncCommand
{
    private readonly string _placementId;
    
    public ShowUnityAdCommand(string placementId)
    {
        _placementId = placementId;
    }
    
    public override void Execute()
    {
        Advertisement.Show(_placementId, new ShowOptions
        {
            resultCallback = UnityAdsSceneController.Get.HandleShowResult
        });
    }
}
