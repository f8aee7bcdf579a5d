/*
 * Boot scene view shown from Awake. Clear runs last in BootSceneController's queue: it sets the
 * boot camera inactive and destroys the loading UI.
 */
using Extensions;
using net.dorrino.scenehandler;
using UnityEngine;

namespace net.dorrino.stacksmash
{
    public class BootSceneView : ASceneView<BootSceneView, BootSceneController>
    {
        public GameObject LoadingUi;
        public Camera Cam;

        protected override bool DontDestroy => false;

        protected override bool HideOnAwake => false;

        public void Clear()
        {
            Cam.SetActive(false);
            Destroy(LoadingUi);
        }
    }
}
