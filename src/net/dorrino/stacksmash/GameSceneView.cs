namespace net.dorrino.stacksmash
{
    using System;
    using Com.LuisPedroFonseca.ProCamera2D;
    using net.dorrino.scenehandler;
    using UnityEngine;

    /// <summary>
    /// Inspector references for the game scene, and the hit actions that the platforms call.
    /// </summary>
    public class GameSceneView : ASceneView<GameSceneView, GameSceneController>
    {
        private const int HitsForPerfect = 3;

        public Player Player;
        public PlatformSpawner PlatformSpawner;
        public ProCamera2D Cam;
        public CameraUtil CamUtil;
        public Behaviour BoxBlur;

        public Action<int> HitAction;
        public Action<int> PerfectHitAction;
        public Action<int> BadHitAction;

        private int _cleanHitsInARow;

        /// <summary>
        /// Counts a clean landing; from the third in a row on, each one is perfect.
        /// </summary>
        public bool PerfectHit()
        {
            _cleanHitsInARow++;
            return _cleanHitsInARow >= HitsForPerfect;
        }

        public void ResetPerfectHits()
        {
            _cleanHitsInARow = 0;
        }

        public void Revive()
        {
            Player.Alive = true;
            ResetPerfectHits();
        }
    }
}
