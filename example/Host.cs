using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using net.dorrino.stacksmash;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Unity's part: boots the first scene, runs the frames, and turns typed lines into the touches
    /// and collisions that the game would get on a phone.
    /// </summary>
    public static class Host
    {
        private const int MaxFramesPerLine = 3000;

        /// <summary>
        /// Paces frames at the frame rate, as a phone would; off for the tests, which run frames as
        /// fast as they can.
        /// </summary>
        public static bool RealTime { get; set; }

        public static string Boot()
        {
            Engine.Reset();
            Scenes.Register();
            SceneManager.LoadSceneAsync("Start", LoadSceneMode.Single);
            Settle();
            return Print();
        }

        /// <summary>
        /// Runs frames until the game has had nothing to do for a while (pending waits such as the
        /// revive countdown go on with the next lines).
        /// </summary>
        public static void Settle()
        {
            var quiet = Stopwatch.StartNew();
            var quietFrames = 0;
            for (var frame = 0; frame < MaxFramesPerLine; frame++)
            {
                if (RunFrame() > 0)
                {
                    quietFrames = 0;
                    quiet.Restart();
                }
                else if (++quietFrames >= 10 && quiet.ElapsedMilliseconds >= 50)
                {
                    return;
                }
            }
        }

        public static void RunFor(float seconds)
        {
            var end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end)
            {
                RunFrame();
            }
        }

        public static int RunFrame()
        {
            var work = Engine.Frame();
            Thread.Sleep(RealTime ? 1000 / 60 : 1);
            return work;
        }

        /// <summary>
        /// Carries out one typed line, lets the game settle, and answers what it said and what the
        /// screen shows.
        /// </summary>
        public static string Handle(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var argument = words.Length > 1 ? words[1] : "";
            var said = "";
            switch (words.FirstOrDefault())
            {
                case "land":
                    Land(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "press":
                    Click(FindButton(argument));
                    break;
                case "claim":
                    Click(InventoryEntry(int.Parse(argument)));
                    break;
                case "pause":
                    Engine.Pause(true);
                    break;
                case "resume":
                    Engine.Pause(false);
                    break;
                case "quit":
                    Application.Quit();
                    break;
                case "reload":
                    Bootstrap.ReloadGame();
                    break;
                case "timeline":
                    said = Effects.Timeline();
                    break;
                case "particles":
                    said = Effects.Particles();
                    break;
                default:
                    return "Lines: land <offset>, press <button>, claim <n>, pause, resume, quit, reload, timeline, particles";
            }

            Settle();
            return said + Print();
        }

        /// <summary>
        /// The player comes down on the next platform, offset (player x - platform x) from its centre:
        /// the one above the platform it stands on, or the highest one below it while in the air.
        /// </summary>
        public static void Land(float offset)
        {
            var view = GameSceneController.Get.SceneView;
            var player = view.Player;
            var platforms = Enumerable.Range(1, 1000)
                .Select(num => view.PlatformSpawner.PlatformWithNum(num))
                .TakeWhile(option => option.HasValue)
                .Select(option => option.Value)
                .ToList();
            var bottom = player.GetComponent<Renderer>().bounds.min.y;
            var standingOn = platforms.FirstOrDefault(p => Mathf.Abs(Top(p) - bottom) < 0.01f);
            var target = standingOn != null
                ? platforms.FirstOrDefault(p => p.PlatformNum == standingOn.PlatformNum + 1)
                : platforms.Where(p => Top(p) <= bottom).OrderByDescending(Top).FirstOrDefault();
            if (target == null || !player.GetComponent<BoxCollider2D>().enabled)
            {
                return;
            }

            var height = player.GetComponent<Renderer>().bounds.size.y;
            player.transform.position = new Vector3(target.transform.position.x + offset, Top(target) + height / 2f, 0f);
            player.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -5f);
            target.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(player.gameObject));
        }

        private static float Top(Platform platform)
        {
            return platform.GetComponent<Renderer>().bounds.max.y;
        }

        private static Button FindButton(string name)
        {
            return UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(button => button.name == name);
        }

        private static Button InventoryEntry(int number)
        {
            if (!InventorySceneController.Exists)
            {
                return null;
            }

            var content = InventorySceneController.Get.SceneView.ContentGroup.transform;
            return content.Cast<Transform>()
                .Where(entry => entry != null)
                .Select(entry => entry.GetComponent<Button>())
                .ElementAtOrDefault(number - 1);
        }

        private static void Click(Button button)
        {
            if (button != null && button.isActiveAndEnabled)
            {
                button.onClick.Invoke();
            }
        }

        /// <summary>
        /// The loaded scenes, then the text of every active label.
        /// </summary>
        public static string Print()
        {
            var text = new StringBuilder("Scenes:");
            for (var i = 0; i < SceneManager.sceneCount; i++)
            {
                text.Append(' ').Append(SceneManager.GetSceneAt(i).name);
            }

            text.AppendLine();
            foreach (var label in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>())
            {
                text.AppendLine($"  {label.name}: {label.text}");
            }

            foreach (var label in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                text.AppendLine($"  {label.name}: {label.text}");
            }

            return text.ToString();
        }
    }
}
