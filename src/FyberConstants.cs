/// <summary>
/// Fyber app credentials, the interstitial placement id, and the ad-result message that marks an ad
/// played to its end.
/// </summary>
public static class FyberConstants
{
  public const string CloseFinished = "CLOSE_FINISHED";
  public const string AppId = "YOUR_FYBER_APP_ID";
  public const string SecurityToken = "YOUR_FYBER_SECURITY_TOKEN";
  public static string InterstitialsPid = "YOUR_INTERSTITIAL_PLACEMENT_ID";
}
