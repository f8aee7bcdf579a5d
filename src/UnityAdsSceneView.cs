/*
 * View for the ad scene that hides its close button in Awake before the base Awake. Start calls
 * the parameterless Advertisement.Show, which is separate from the placement-specific show that
 * the controller queues.
 */
using Extensions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using net.dorrino.scenehandler;

public class UnityAdsSceneView : ASceneView<UnityAdsSceneView, UnityAdsSceneController>
{
    public Button CloseButton;

    protected override void Awake()
    {
        CloseButton.SetActive(false);

        base.Awake();
    }

    protected override void Start()
    {
        Advertisement.Show();
    }
}
