/*
 * Holds remotely configured values. Update reads the key named after the AdMediator property and
 * falls back to "UnityAds" when no value is set.
 */
using UnityEngine;


public static class RemoteConstants
{
  public static string AdMediator { get; private set; }

  private const string AdMediatorDefault = AdMediators.UnityAds;

  public static void Update()
  {
    AdMediator = RemoteSettings.GetString(nameof(AdMediator), AdMediatorDefault);
    Debug.Log($">>>>>>>>>>>>>>>> RemoteConstants | AdMediator: {AdMediator}");
  }

  public class AdMediators
  {
    public const string UnityAds = "UnityAds";
    public const string Fyber = "Fyber";
    public const string IronSource = "IronSource";
  }
}
