/*
 * Start scene view that turns off Unity logging and sets a 60 fps frame-rate target in Awake, then
 * awaits loading the boot scene controller in Start.
 */
using net.dorrino.scenehandler;
using UnityEngine;

public class StartSceneView : ASceneView
{
    protected override void Awake()
    {
        Debug.unityLogger.logEnabled = false;
        Application.targetFrameRate = 60;
    }

    protected override async void Start()
    {
        await SceneHandler.LoadController<BootSceneController>(true);
    }
}
