/*
 * Shows one Fyber interstitial and then closes itself. The view's Awake sends the ad request. Init
 * attaches handlers to the static FyberCallback events. An available interstitial is stored on the
 * view and started at once. The scene closes when the ad finishes, when no ad is available or when
 * a request fails. Every close also queues closing the game-over scene.
 */
using System.Threading.Tasks;
using FyberPlugin;
using net.dorrino.scenehandler;
using net.dorrino.stacksmash;
using UnityEngine;


public class FyberInterstitialSceneController : ASceneController<FyberInterstitialSceneController, FyberInterstitialSceneView>
{
  public override void Init()
  {
    // The close button lets the user leave before any ad arrives; the Task returned by Close is
    // discarded.
    SceneView.CloseButton.onClick.AddListener(() => Close());
    FyberCallback.AdStarted += OnAdStarted;
    FyberCallback.AdFinished += OnAdFinished;
    FyberCallback.AdAvailable += OnAdAvailable;
    FyberCallback.AdNotAvailable += OnAdNotAvailable;
    FyberCallback.RequestFail += OnRequestFail;
    base.Init();
  }
  
  /// <summary>
  /// The FyberCallback events are static, so handlers left attached would keep running after this
  /// scene is gone.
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
  
  public override Task Close()
  {
    CommandQueue
      .Add(new CloseSceneCommand<GameOverSceneController>())
      .Execute();
    return base.Close();
  }
  
  private void OnAdStarted(Ad ad)
  {
    if(ad.AdFormat == AdFormat.INTERSTITIAL)
    {
      SceneView.InterstitialAd = null;
    }
  }
  
  private void OnAdFinished(AdResult result)
  {
    Debug.Log($"FyberInterstitial > OnAdFinished:\n{result.AdFormat}\n{result.Status}\n{result.Message}");
    
    if(result.AdFormat == AdFormat.INTERSTITIAL)
    {
      // Only an OK status with the CloseFinished message counts as watched to the end; the scene
      // closes in both cases.
      if (result.Status == AdStatus.OK && result.Message == FyberConstants.CloseFinished)
      {
        Debug.Log("INTERSTITIAL FINISHED");
      }
      else
      {
        Debug.Log("INTERSTITIAL ABORTED OR ERROR");
      }
      
      Close();
    }
  }
  
  private void OnAdAvailable(Ad ad)
  {
    if(ad.AdFormat == AdFormat.INTERSTITIAL)
    {
      Debug.Log("Interstitial available");
      SceneView.InterstitialAd = ad;
      // ShowInterstitial clears the stored ad right after Start, so a later call cannot start the
      // same ad twice.
      ShowInterstitial();
    }
  }
  
  private void OnAdNotAvailable(AdFormat adFormat)
  {
    if(adFormat == AdFormat.INTERSTITIAL)
    {
      Debug.Log("Interstitial NOT available");
      SceneView.InterstitialAd = null;
      Close();
    }
  }
  
  /// <summary>
  /// There is no ad-format check here, so a failed request for any format closes this scene.
  /// </summary>
  private void OnRequestFail(RequestError requestError)
  {
    Debug.Log("OnRequestError: " + requestError.Description);
    Close();
  }
  
  private void ShowInterstitial()
  {
    if (SceneView.InterstitialAd != null)
    {
      SceneView.InterstitialAd.Start();
      SceneView.InterstitialAd = null;
    }
  }
}
