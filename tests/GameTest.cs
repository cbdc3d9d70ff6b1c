using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Tests
{
    /// <summary>
    /// Each test starts a fresh engine stand-in with its own save folder and reads what the game
    /// logs. The scenes are the example's (engine data built in code).
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private readonly TextWriter _console = Console.Out;
        protected readonly StringWriter Log = new StringWriter();

        protected GameTest()
        {
            StandIn.Reset();
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "escape-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Application.persistentDataPath);
            Application.systemLanguage = SystemLanguage.English;
            Console.SetOut(Log);
        }

        public void Dispose()
        {
            Console.SetOut(_console);
            StandIn.Reset();
        }

        /// <summary>Loads Boot and Game together (so Boot opens no Title); moreGame adds to the game scene.</summary>
        protected void StartGame(Action<GameObject> moreGame = null)
        {
            Scenes.Register(moreGame);
            SceneManager.LoadSceneAsync("Boot", LoadSceneMode.Additive);
            SceneManager.LoadSceneAsync("Game", LoadSceneMode.Additive);
            StandIn.Run(1);
        }

        protected static GameObject Find(string name) => StandIn.Find(name);

        /// <summary>Taps the named object and lets half a second pass.</summary>
        protected static bool Tap(string name)
        {
            var reached = StandIn.Click(StandIn.Find(name));
            StandIn.Run(0.5f);
            return reached;
        }
    }
}
