// Stand-in for the ProCamera2D plug-in's camera (Com.LuisPedroFonseca.ProCamera2D): keeps the
// list of camera targets; following them on screen is rendering and is left out.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class CameraTarget
    {
        public Transform TargetTransform;
    }

    public class ProCamera2D : MonoBehaviour
    {
        public static ProCamera2D Instance;

        public List<CameraTarget> CameraTargets = new List<CameraTarget>();

        public Camera GameCamera
        {
            get { return GetComponent<Camera>(); }
        }

        private void Awake()
        {
            Instance = this;
        }

        public CameraTarget AddCameraTarget(Transform target)
        {
            var cameraTarget = new CameraTarget { TargetTransform = target };
            CameraTargets.Add(cameraTarget);
            return cameraTarget;
        }

        public void RemoveCameraTarget(Transform target)
        {
            CameraTargets.RemoveAll(t => t.TargetTransform == target);
        }
    }
}
