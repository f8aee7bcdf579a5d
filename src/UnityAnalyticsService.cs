/*
 * Initializes Unity Ads with a fixed game ID string when the service starts. It does no analytics
 * work of its own.
 */
using System.Threading.Tasks;
using Framework.Service;
using UnityEngine.Advertisements;

public class UnityAnalyticsService : AbstractService<UnityAnalyticsService>
{
    
    public override Task Start()
    {
        InitUnityAds();
        return base.Start();
    }
    
    private void InitUnityAds()
    {
        Advertisement.Initialize("YOUR_UNITY_GAME_ID");
    }
}
