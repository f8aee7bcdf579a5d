namespace net.dorrino.utils
{
    using UnityEngine;

    public static class WorldScreen
    {
        /// <summary>
        /// Width of the main camera's view in world units.
        /// </summary>
        public static float Width => Camera.main.orthographicSize * 2f * Camera.main.aspect;

        public static float Height => Camera.main.orthographicSize * 2f;
    }
}
