// Stand-in for the Fyber SDK's start-up and settings (FyberPlugin): a plain stand-in that does
// not reach Fyber. Fyber.NextRequestOutcome lets a test choose how the next ad request ends.
using UnityEngine;

namespace FyberPlugin
{
    public enum FyberRequestOutcome
    {
        Available,
        NotAvailable,
        RequestFail,
        AdAborted
    }

    public static class Fyber
    {
        /// <summary>Used by the next ad request, then back to Available.</summary>
        public static FyberRequestOutcome NextRequestOutcome = FyberRequestOutcome.Available;

        public static FyberSettings With(string appId)
        {
            return new FyberSettings(appId);
        }

        internal static FyberRequestOutcome TakeOutcome()
        {
            var outcome = NextRequestOutcome;
            NextRequestOutcome = FyberRequestOutcome.Available;
            return outcome;
        }
    }

    public class FyberSettings
    {
        private readonly string _appId;
        private string _userId;

        internal FyberSettings(string appId)
        {
            _appId = appId;
        }

        public FyberSettings WithUserId(string userId)
        {
            _userId = userId;
            return this;
        }

        public FyberSettings WithManualPrecaching()
        {
            return this;
        }

        public FyberSettings WithSecurityToken(string securityToken)
        {
            return this;
        }

        public void Start()
        {
            Debug.Log($"Fyber started (stand-in): app {_appId}, user {_userId}");
        }
    }

    public static class User
    {
        public static void SetGdprConsent(bool consent)
        {
            Debug.Log($"Fyber GDPR consent (stand-in): {consent}");
        }
    }

    public static class FyberLogger
    {
        public static void EnableLogging(bool enable)
        {
        }
    }
}
