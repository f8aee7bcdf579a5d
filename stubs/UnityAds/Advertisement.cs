// Stand-in for Unity Ads (UnityEngine.Advertisements): a plain stand-in that does not reach the
// ad service. A shown ad plays for a second of frames before its result comes.
// Advertisement.NextShowResult lets a test choose the next Show's result. A Show without a
// placement fails.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Used by the next Show(placementId, options), then back to Finished.</summary>
        public static ShowResult NextShowResult = ShowResult.Finished;

        private const float PlaySeconds = 1f;

        public static void Initialize(string gameId)
        {
            Debug.Log($"Unity Ads initialised (stand-in): {gameId}");
        }

        public static void Show()
        {
            Debug.Log("Unity Ads: Show (stand-in, nothing shown)");
        }

        public static void Show(string placementId, ShowOptions options)
        {
            // Only a placement's ad can be shown.
            var result = string.IsNullOrEmpty(placementId) ? ShowResult.Failed : NextShowResult;
            NextShowResult = ShowResult.Finished;
            Debug.Log($"Unity Ads: Show {placementId} (stand-in) -> {result}");
            Engine.AddWait(new WaitForSecondsRealtime(PlaySeconds), () => options?.resultCallback?.Invoke(result));
        }
    }
}
