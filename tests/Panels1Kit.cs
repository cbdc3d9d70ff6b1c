using System;
using System.Collections.Generic;
using System.Linq;
using Dorvimex.Common.Audio;
using Dorvimex.Common.UI;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Stage;
using Example;
using UnityEngine;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// Panel prefabs built in code, each opened by an "Open{Type}" button on the game canvas
    /// through the game's PanelParent (PanelParentPresenter + PanelCreatorView).
    /// </summary>
    public abstract class Panels1Test : GameTest, IDisposable
    {
        private readonly List<GameObject> _prefabs = new List<GameObject>();

        /// <summary>An error the engine caught in a script fails the test.</summary>
        public new void Dispose()
        {
            var log = Log.ToString();
            base.Dispose();
            Assert.DoesNotContain("Error:", log);
        }

        /// <summary>A prefab root named after its type; an installer among its components runs in a GameObjectContext.</summary>
        protected GameObject Panel(PanelType type, params Type[] components)
        {
            var root = StandIn.CreatePrefab(type.ToString());
            foreach (var component in components.Prepend(typeof(PanelView))) root.AddComponent(component);
            var installer = root.GetComponent<MonoInstaller>();
            if (installer != null) root.AddComponent<GameObjectContext>().Installers.Add(installer);
            _prefabs.Add(root);
            return root;
        }

        protected static GameObject Part(GameObject parent, string name, params Type[] components) => Scenes.Make(name, parent.transform, components);

        /// <summary>Fills serialized fields given as name, value pairs.</summary>
        protected static T Fill<T>(T target, params object[] fields) where T : Object
        {
            for (var i = 0; i < fields.Length; i += 2) StandIn.Set(target, (string)fields[i], fields[i + 1]);
            return target;
        }

        /// <summary>Starts the game with a PanelParent on the canvas and an opening button per prefab.</summary>
        protected void Play(Action<GameObject> more = null)
        {
            StartGame(canvas =>
            {
                Scenes.Make("PanelParent", canvas.transform, typeof(PanelCreatorView), typeof(PanelParentPresenter));
                foreach (var prefab in _prefabs)
                {
                    var type = Enum.Parse<PanelType>(prefab.name);
                    Scenes.Panels.PanelGameObjectList[type] = prefab;
                    var opener = Scenes.Make("Open" + type, canvas.transform, typeof(Trigger), typeof(PanelOpenPresenter));
                    StandIn.Set(opener.GetComponent<PanelOpenPresenter>(), "_targetPanel", type);
                }
                more?.Invoke(canvas);
            });
        }

        protected static void Open(PanelType type) => Tap("Open" + type);

        protected static T Get<T>(string name) => Find(name).GetComponent<T>();

        protected static T Resolve<T>() => (T)Find("GameContext").GetComponent<SceneContext>().Container.Resolve(typeof(T));

        protected static float Alpha(string name) => Get<CanvasGroup>(name).alpha;

        /// <summary>Clicks the named object that many times in one frame, then lets time pass.</summary>
        protected static void Press(string name, int times = 1, float wait = 0.5f)
        {
            for (var i = 0; i < times; i++) StandIn.Click(Find(name));
            StandIn.Run(wait);
        }

        protected int Sounds(SoundEffect effect) => Log.ToString().Split('\n').Count(line => line.Trim() == "Sound: " + effect);
    }
}
