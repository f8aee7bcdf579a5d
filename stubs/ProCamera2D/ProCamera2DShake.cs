// Stand-in for ProCamera2D's shake extension: a plain stand-in, since moving the picture is
// rendering; it only notes the call.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake : MonoBehaviour
    {
        public void Shake(float duration, Vector2 strength, int vibrato, float randomness, float initialAngle,
            Vector3 rotation, float smoothness, bool ignoreTimeScale)
        {
            Debug.Log($"ProCamera2DShake: shake for {duration}s");
        }
    }
}
