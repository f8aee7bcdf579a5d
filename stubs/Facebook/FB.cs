// Stand-in for the Facebook SDK (Facebook.Unity): a plain stand-in that does not reach Facebook;
// Init finishes on the next engine frame.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            Engine.NextFrame(() => onInitComplete?.Invoke());
        }

        public static void ActivateApp()
        {
            Debug.Log("FB.ActivateApp (stand-in, nothing sent)");
        }
    }
}
