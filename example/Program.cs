using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Starts the game as a phone would and takes typed lines in place of the touch screen. The
    /// frames run on while it waits for a line.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Engine.PersistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? Engine.PersistentDataPath;
            Engine.RemoteSettingsFile =
                Environment.GetEnvironmentVariable("GAME_REMOTE_SETTINGS") ?? Engine.RemoteSettingsFile;
            Host.RealTime = true;
            Console.WriteLine(Host.Boot());

            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }

                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            while (!lines.IsCompleted)
            {
                if (!lines.TryTake(out var line))
                {
                    Host.RunFrame();
                    continue;
                }

                Console.WriteLine(Host.Handle(line));
                if (line.Trim() == "quit")
                {
                    return;
                }
            }
        }
    }
}
