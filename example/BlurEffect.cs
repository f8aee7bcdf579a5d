// Stand-in for the blur image effect on the game camera: nothing is rendered here, only its
// enabled switch is kept.
using UnityEngine;

namespace Example
{
    public class BlurEffect : MonoBehaviour
    {
    }
}
