/*
 * Interstitial scene view holding the close button and the ad handed over by the controller; on
 * Awake it requests an interstitial for the configured placement.
 */
using FyberPlugin;
using net.dorrino.scenehandler;
using net.dorrino.stacksmash;
using UnityEngine;
using UnityEngine.UI;


public class FyberInterstitialSceneView : ASceneView<FyberInterstitialSceneView, FyberInterstitialSceneController>
{
  public Button CloseButton;
  
  [HideInInspector]
  public Ad InterstitialAd;
  
  protected override void Awake()
  {
    InterstitialRequester
      .Create()
      .WithPlacementId(FyberConstants.InterstitialsPid)
      .Request();
    
    base.Awake();
  }
}
