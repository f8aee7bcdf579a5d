/*
 * Plays one Fyber rewarded video and then closes itself. The view's Awake sends the request, and
 * Init attaches handlers to the static FyberCallback events. An available video is stored on the
 * view and started at once. The game-over scene's Revived flag is set only when the video is
 * watched to its end. Finishing, failing or having no video all close the scene, and the close
 * also queues closing the game-over scene.
 */
using System.Threading.Tasks;
using FyberPlugin;
using net.dorrino.scenehandler;
using net.dorrino.stacksmash;
using UnityEngine;


public class FyberVideoSceneController : ASceneController<FyberVideoSceneController, FyberVideoSceneView>
{
  public override void Init()
  {
    // The close button lets the user give up without a reward; the returned Task is discarded.
    SceneView.CloseButton.onClick.AddListener(() => Close());
    FyberCallback.AdStarted += OnAdStarted;
    FyberCallback.AdFinished += OnAdFinished;
    FyberCallback.AdAvailable += OnAdAvailable;
    FyberCallback.AdNotAvailable += OnAdNotAvailable;
    FyberCallback.RequestFail += OnRequestFail;
    base.Init();
  }
  
  public override Task Close()
  {
    CommandQueue
      .Add(new CloseSceneCommand<GameOverSceneController>())
      .Execute();
    return base.Close();
  }

  /// <summary>
  /// These static events outlive the scene, so detaching prevents handlers from running for a
  /// closed controller.
  /// </summary>
  public override void Dispose()
  {
    FyberCallback.AdStarted -= OnAdStarted;
    FyberCallback.AdFinished -= OnAdFinished;
    FyberCallback.AdAvailable -= OnAdAvailable;
    FyberCallback.AdNotAvailable -= OnAdNotAvailable;
    FyberCallback.RequestFail -= OnRequestFail;
    base.Dispose();
  }
  
  private void OnAdStarted(Ad ad)
  {
    if(ad.AdFormat == AdFormat.REWARDED_VIDEO)
    {
      SceneView.RewardedVideoAd = null;
    }
  }
  
  private void OnAdFinished(AdResult result)
  {
    Debug.Log($"FyberVideo > OnAdFinished:\n{result.AdFormat}\n{result.Status}\n{result.Message}");
    
    if(result.AdFormat == AdFormat.REWARDED_VIDEO)
    {
      // A reward needs both an OK status and the CloseFinished message; an aborted or failed video
      // closes without setting Revived.
      if (result.Status == AdStatus.OK && result.Message == FyberConstants.CloseFinished)
      {
        GameOverSceneController.Get.Revived = true;
        Debug.Log("REWARDED VIDEO FINISHED");
      }
      else
      {
        Debug.Log("REWARDED VIDEO ABORTED OR ERROR");
      }
      
      Close();
    }
  }
  
  private void OnAdAvailable(Ad ad)
  {
    if(ad.AdFormat == AdFormat.REWARDED_VIDEO)
    {
      Debug.Log("Rewarded Video available");
      SceneView.RewardedVideoAd = ad;
      // Showing clears RewardedVideoAd right after Start, so the same ad is never started twice
      // from this field.
      ShowVideo();
    }
  }
  
  private void OnAdNotAvailable(AdFormat adFormat)
  {
    if(adFormat == AdFormat.REWARDED_VIDEO)
    {
      Debug.Log("Rewarded Video NOT available");
      SceneView.RewardedVideoAd = null;
      Close();
    }
  }
  
  /// <summary>
  /// Any failed request closes the scene, whatever its ad format, and no revive is granted.
  /// </summary>
  private void OnRequestFail(RequestError requestError)
  {
    Debug.Log("OnRequestError: " + requestError.Description);
    Close();
  }
  
  private void ShowVideo()
  {
    if (SceneView.RewardedVideoAd != null)
    {
      SceneView.RewardedVideoAd.Start();
      SceneView.RewardedVideoAd = null;
    }
  }
}
