// Stand-in for the Fyber SDK's ads, requests and callbacks (FyberPlugin): a plain stand-in that
// does not reach Fyber; every answer comes on the next engine frame.
using System;
using UnityEngine;

namespace FyberPlugin
{
    public enum AdFormat
    {
        REWARDED_VIDEO,
        INTERSTITIAL
    }

    public enum AdStatus
    {
        OK,
        Error
    }

    public class RequestError
    {
        public string Description { get; set; }
    }

    public class AdResult
    {
        public AdFormat AdFormat { get; set; }
        public AdStatus Status { get; set; }
        public string Message { get; set; }
    }

    public class Ad
    {
        private readonly bool _aborts;

        internal Ad(AdFormat format, bool aborts)
        {
            AdFormat = format;
            _aborts = aborts;
        }

        public AdFormat AdFormat { get; }

        /// <summary>
        /// No ad is shown here, unlike the Fyber SDK, which plays it; AdFinished reports OK on the
        /// next frame.
        /// </summary>
        public void Start()
        {
            FyberCallback.Started(this);
            var result = new AdResult
            {
                AdFormat = AdFormat,
                Status = AdStatus.OK,
                Message = _aborts ? "CLOSE_ABORTED" : "CLOSE_FINISHED"
            };
            Engine.NextFrame(() => FyberCallback.Finished(result));
        }
    }

    public static class FyberCallback
    {
        public static event Action<Ad> AdStarted;
        public static event Action<AdResult> AdFinished;
        public static event Action<Ad> AdAvailable;
        public static event Action<AdFormat> AdNotAvailable;
        public static event Action<RequestError> RequestFail;

        internal static void Started(Ad ad)
        {
            AdStarted?.Invoke(ad);
        }

        internal static void Finished(AdResult result)
        {
            AdFinished?.Invoke(result);
        }

        internal static void Answer(AdFormat format)
        {
            var outcome = Fyber.TakeOutcome();
            Engine.NextFrame(() =>
            {
                switch (outcome)
                {
                    case FyberRequestOutcome.NotAvailable:
                        AdNotAvailable?.Invoke(format);
                        break;
                    case FyberRequestOutcome.RequestFail:
                        RequestFail?.Invoke(new RequestError { Description = "request failed (stand-in)" });
                        break;
                    default:
                        AdAvailable?.Invoke(new Ad(format, outcome == FyberRequestOutcome.AdAborted));
                        break;
                }
            });
        }
    }

    public class InterstitialRequester
    {
        public static InterstitialRequester Create()
        {
            return new InterstitialRequester();
        }

        /// <summary>
        /// The placement id is ignored here, while the SDK requests the ad for that placement.
        /// </summary>
        public InterstitialRequester WithPlacementId(string placementId)
        {
            return this;
        }

        public void Request()
        {
            FyberCallback.Answer(AdFormat.INTERSTITIAL);
        }
    }

    public class RewardedVideoRequester
    {
        public static RewardedVideoRequester Create()
        {
            return new RewardedVideoRequester();
        }

        public RewardedVideoRequester NotifyUserOnCompletion(bool notify)
        {
            return this;
        }

        public void Request()
        {
            FyberCallback.Answer(AdFormat.REWARDED_VIDEO);
        }
    }
}
