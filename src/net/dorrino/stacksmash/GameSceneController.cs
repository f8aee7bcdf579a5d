/*
 * Drives a run through its CommandQueue. Init wires the view's three hit actions and the spawner's
 * game-over action, then starts a run. Every hit queues the same four commands: record the
 * platform, add to the score, refresh the UI and check the level. Restart, revive, level-complete
 * and game-over each queue their own steps. PlatformNum and LevelCompleted hold the state of the
 * current run.
 */
namespace net.dorrino.stacksmash
{
    using net.dorrino.scenehandler;
    using UnityEngine;

    /// <summary>
    /// Runs the game: turns the platforms' hits into score and progress, and starts, revives and
    /// ends runs.
    /// </summary>
    public class GameSceneController : ASceneController<GameSceneController, GameSceneView>
    {
        /// <summary>
        /// The highest platform reached in this run.
        /// </summary>
        public int PlatformNum { get; set; }

        public bool LevelCompleted { get; private set; }

        public override void Init()
        {
            // Normal hits and bad hits both count as not perfect; only PerfectHitAction passes
            // true on to IncreaseScoreCommand.
            SceneView.HitAction = platformNum => Hit(platformNum, false);
            SceneView.PerfectHitAction = platformNum => Hit(platformNum, true);
            SceneView.BadHitAction = platformNum => Hit(platformNum, false);
            SceneView.PlatformSpawner.GameOverAction = GameOver;

            // RestartGame runs before base.Init, so the first run is queued from inside Init.
            RestartGame();
            base.Init();
        }

        private void Hit(int platformNum, bool perfect)
        {
            // The level check comes last, after the platform number, the score and the UI already
            // reflect this hit.
            CommandQueue
                .Add(new SetPlatformNumCommand(platformNum))
                .Add(new IncreaseScoreCommand(perfect))
                .Add(new UpdateGameUiCommand(platformNum))
                .Add(new CheckLevelCommand(platformNum))
                .Execute();
        }

        /// <summary>
        /// A new run at the player's level, from the first platform.
        /// </summary>
        public void RestartGame()
        {
            var spawner = SceneView.PlatformSpawner;
            CommandQueue
                .Add(new SetLevelCommand())
                .Add(new ActionCommand(() =>
                {
                    spawner.Restart();
                    // This lambda reads CurrentPlatformNum when it runs, after SetLevelCommand,
                    // not at the moment it is queued.
                    spawner.Initialize(LevelConfigService.Get.CurrentPlatformNum());
                }))
                .Add(new LoadSkinCommand())
                .Add(new ActionCommand(() =>
                {
                    // Resets the player to its start position, upright, at its starting width,
                    // with its collider on, idle and with no earlier collision. Host.Land skips
                    // the player while that collider is disabled. PlatformNum 0 matches the
                    // UpdateGameUiCommand(0) queued below.
                    var player = SceneView.Player;
                    player.transform.position = GameConstants.InitialPlayerPosition;
                    player.transform.rotation = Quaternion.identity;
                    player.Resize(GameConstants.InitialPlayerWidth);
                    player.GetComponent<BoxCollider2D>().enabled = true;
                    player.Idle();
                    player.DidCollideBefore = false;
                    SceneView.Revive();
                    PlatformNum = 0;
                    LevelCompleted = false;
                }))
                .Add(new ToggleGameUiCommand(true))
                .Add(new UpdateGameUiCommand(0))
                .Execute();
        }

        private void GameOver()
        {
            // Alive is cleared at once, not through the queue.
            SceneView.Player.Alive = false;
            CommandQueue
                .Add(new ToggleGameButtonsCommand(false))
                .Add(new LoadSceneCommand<GameOverSceneController>())
                .Execute();
        }

        /// <summary>
        /// PlatformNum is kept, so the UI resumes from the platform reached rather than from 0 as
        /// in RestartGame.
        /// </summary>
        public void ReviveGame()
        {
            CommandQueue
                .Add(new RevivePlayerCommand())
                .Add(new ToggleGameUiCommand(true))
                .Add(new UpdateGameUiCommand(PlatformNum))
                .Execute();
        }

        public void LevelComplete()
        {
            // The flag is set at once, before the scene load is queued.
            LevelCompleted = true;
            CommandQueue
                .Add(new LoadSceneCommand<LevelCompleteSceneController>())
                .Execute();
        }

        /// <summary>
        /// Reloads only the skin, the same step that RestartGame includes.
        /// </summary>
        public void SwitchSkin()
        {
            CommandQueue
                .Add(new LoadSkinCommand())
                .Execute();
        }
    }
}
