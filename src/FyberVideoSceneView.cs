/*
 * Rewarded video scene view holding the close button and the ad passed from the controller; Awake
 * sets the button inactive and requests a rewarded video without a completion notice.
 */
using Extensions;
using FyberPlugin;
using net.dorrino.scenehandler;
using net.dorrino.stacksmash;
using UnityEngine;
using UnityEngine.UI;


public class FyberVideoSceneView : ASceneView<FyberVideoSceneView, FyberVideoSceneController>
{
  public Button CloseButton;
  
  [HideInInspector]
  public Ad RewardedVideoAd;
  
  protected override void Awake()
  {
    CloseButton.SetActive(false);
    RewardedVideoRequester
      .Create()
      .NotifyUserOnCompletion(false)
      .Request();

    base.Awake();
  }
}
