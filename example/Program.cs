using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The host's part: registers and loads the boot scene, then reads `tap NAME` and
    /// `wait SECONDS` lines from standard input until its end. What the game logs is printed.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Application.persistentDataPath = args.Length > 0 ? args[0]
                : Environment.GetEnvironmentVariable("ESCAPE_SAVE_DIR") ?? Path.Combine(Path.GetTempPath(), "escape-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Application.persistentDataPath);
            Scenes.Register();
            SceneManager.LoadSceneAsync("Boot", LoadSceneMode.Additive);
            StandIn.Run(1);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var parts = line.Trim().Split(' ', 2);
                if (parts[0] == "tap" && parts.Length == 2)
                {
                    var target = StandIn.Find(parts[1]);
                    Console.WriteLine(target == null ? $"> no object {parts[1]}" : StandIn.Click(target) ? $"> tapped {parts[1]}" : $"> {parts[1]} takes no tap now");
                    StandIn.Run(0.5f);
                }
                else if (parts[0] == "wait" && parts.Length == 2)
                {
                    StandIn.Run(float.Parse(parts[1], CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
