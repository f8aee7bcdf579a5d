using System;
using System.IO;
using System.Threading;
using Framework.Service;
using net.dorrino.scenehandler;
using net.dorrino.stacksmash;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test plays on a fresh engine with its own save folder and remote settings file; the
    /// game's static scenes and services are closed afterwards.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid());

        protected GameTest()
        {
            Directory.CreateDirectory(DataPath);
            Engine.PersistentDataPath = DataPath;
            Engine.RemoteSettingsFile = Path.Combine(DataPath, "remote-settings.json");
            Host.RealTime = false;
            // The test runner holds pool threads; timers (Task.Delay in the game) need free ones.
            ThreadPool.SetMinThreads(16, 16);
        }

        protected string PlayerDataFile => Path.Combine(DataPath, PathConstants.PlayerDataJson);

        protected static PlayerData Data => PlayerService.Get.PlayerData;

        protected static GameSceneView Game => GameSceneController.Get.SceneView;

        protected static string Boot()
        {
            return Host.Boot();
        }

        protected static string Play(params string[] lines)
        {
            var print = "";
            foreach (var line in lines)
            {
                print = Host.Handle(line);
            }

            return print;
        }

        protected static Platform PlatformNum(int num)
        {
            return Game.PlatformSpawner.PlatformWithNum(num).Value;
        }

        /// <summary>
        /// Ends the session as the app's process would end, keeping the save folder.
        /// </summary>
        protected static void Shutdown()
        {
            var closing = SceneHandler.CloseAll();
            for (var frame = 0; frame < 600 && !closing.IsCompleted; frame++)
            {
                Host.RunFrame();
            }

            Services.Clear();
            Engine.Reset();
        }

        public void Dispose()
        {
            Shutdown();
            Directory.Delete(DataPath, true);
        }
    }
}
