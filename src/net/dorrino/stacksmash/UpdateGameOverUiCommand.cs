/*
 * Fills the game-over screen, then runs the revive countdown. The progress bar shows the fraction
 * of the level's platforms reached, clamped between a minimum width and the full back width. The
 * labels show score, levels and platforms left. After a delay, the revive timer bar shrinks from
 * full to empty over a fixed time. Execute awaits that animation, so the command finishes only
 * when the timer ends or the token is cancelled.
 */
namespace net.dorrino.stacksmash
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using net.dorrino.scenehandler;
    using UnityEngine;
    
    public class UpdateGameOverUiCommand : AAsyncCommand
    {
        /// <summary>
        /// Stored so that the per-frame WaitUntil predicate, which cannot take the token, can check
        /// for cancellation.
        /// </summary>
        private CancellationToken _cancellationToken;

        private readonly int _platformNum;

        public UpdateGameOverUiCommand(int platformNum)
        {
            _platformNum = platformNum;
        }
        
        public override async Task Execute(CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
            
            var platformNum = LevelConfigService.Get.CurrentPlatformNum();
            // The float cast keeps the fraction, so 15 of 20 platforms gives 0.75 rather than 0.
            var percentageOfPlatformNum = (float)_platformNum / platformNum;
            
            var sceneView = GameOverSceneController.Get.SceneView;
            var playerData = PlayerService.Get.PlayerData;
            
            var progressBackWidth = sceneView.ProgressBack.GetComponent<RectTransform>().rect.size.x;
            // With a 400-wide back, 0.75 gives 300. Fractions above 1 stop at 400, and very small
            // fractions rise to MinProgressBarWidthBig.
            var progressWidth = Mathf.Max(GameConstants.MinProgressBarWidthBig, Mathf.Min(progressBackWidth,percentageOfPlatformNum * progressBackWidth));
            var missingX = progressBackWidth - progressWidth;
            var missingPlatforms = platformNum - _platformNum;
            
            sceneView.Score.SetText($"SCORE:{playerData.Score}\tHIGHSCORE:{playerData.Highscore}");
            sceneView.Level.SetText($"{playerData.Level}");
            sceneView.NextLevel.SetText($"{playerData.Level + 1}");
            sceneView.MissingXp.SetText($"{missingPlatforms} PLATFORMS UNTIL NEXT LEVEL!");
            sceneView.ReviveLabel.SetText("CONTINUE GAME!");
            sceneView.RestartLabel.SetText($"START OVER FROM LEVEL {playerData.Level}");
            sceneView.RestartInfoLabel.SetText("YOU'LL LOSE YOUR PROGRESS");
            
            // A negative right offset pulls the bar's right edge in by the missing width, so a
            // missingX of 100 leaves the bar 100 short of its back.
            sceneView.Progress.GetComponent<RectTransform>().offsetMax = new Vector2(-missingX, 0);
            
            var reviveTimerTransform = sceneView.ReviveTimer.GetComponent<RectTransform>();
            // Resetting the offset starts the timer at full width.
            reviveTimerTransform.offsetMax = Vector2.zero;
            var reviveTimerBackWidth = sceneView.ReviveTimerBack.GetComponent<RectTransform>().rect.size.x;
            
            await AnimateReviveButton(reviveTimerTransform, reviveTimerBackWidth);
        }
        
        private async Task AnimateReviveButton(RectTransform rect, float width)
        {
            await new WaitForSecondsRealtime(GameConstants.ReviveTimerDelay);

            const float animationTime = GameConstants.ReviveTimerDuration;
            var elapsedTime = 0f;
            
            await new WaitUntil(()  =>
            {
                // On cancellation the wait ends at once and the bar stays as it is.
                if (_cancellationToken.IsCancellationRequested)
                {
                    return true;
                }
                
                elapsedTime += Time.unscaledDeltaTime;
                // Lerp clamps its fraction, so halfway through missingX is width/2, and past the
                // end it stays at width.
                var missingX = Mathf.Lerp(0f, width, elapsedTime / animationTime);
                rect.offsetMax = new Vector2(-missingX, 0);
                // The wait ends on the first frame after the duration is exceeded, when the bar
                // has already reached empty.
                return _cancellationToken.IsCancellationRequested || elapsedTime > animationTime;
            });
        }
    }
}
