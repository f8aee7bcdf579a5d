/*
 * Starts the Fyber SDK on service start after setting GDPR consent to true and turning on its
 * logging. It passes the app ID and security token from FyberConstants and the Unity Analytics
 * session user ID.
 */
using System.Threading.Tasks;
using Framework.Service;
using FyberPlugin;
using UnityEngine.Analytics;

public class FyberService : AbstractService<FyberService>
{
    public override Task Start()
    {
        User.SetGdprConsent(true);
        FyberLogger.EnableLogging(true);
        
        Fyber.With(FyberConstants.AppId)
            .WithUserId(AnalyticsSessionInfo.userId)
            .WithManualPrecaching()
            .WithSecurityToken(FyberConstants.SecurityToken)
            .Start();
        
        return base.Start();
    }
}
