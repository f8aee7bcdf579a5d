/*
 * Game-wide tuning constants read by commands and scenes.
 */
using UnityEngine;


public static class GameConstants
{
  public const float HitThreshold = 0.16f;
  public const float PlayerMinWidth = 0.15f;
  public const float PlayerGrowth = 1.25f;
  /// <summary>
  /// RevivePlayerCommand resets the player and platform width to InitialPlayerWidth and places the
  /// player InitialPlayerPosition.y above its platform.
  /// </summary>
  public const float InitialPlayerWidth = 1f;
  public const float Abyss = -4f;
  public const float MinProgressBarWidthSmall = 24f;
  public const float MinProgressBarWidthBig = 120f;
  public const float ReviveTimerDelay = 1f;
  public const float ReviveTimerDuration = 6f;
  /// <summary>
  /// IncreaseScoreCommand adds ScoreHit for a normal hit and ScorePerfectHit for a perfect one.
  /// </summary>
  public const int ScoreHit = 10;
  public const int ScorePerfectHit = 25;
  public const int PlatformHorizontalBlockerLevel = 9;
  public const int PlatformRotateBlockerLevel = 6;
  public const int PlatformVerticalBlockerLevel = 3;
  public const float PlatformWeight = 100f;
  public const float BlockerPlatformWeight = 15f;
  public static readonly Vector3 InitialPlayerPosition = new Vector3(0f, 1.5f, 0f);
}
