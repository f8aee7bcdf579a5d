/*
 * Gives subclasses Awake and Start hooks that Unity calls and that they can override.
 */
using UnityEngine;

namespace net.dorrino.scenehandler
{
    public class MonoView : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }
    }
}
