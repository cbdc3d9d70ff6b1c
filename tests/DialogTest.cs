using System;
using Dorvimex.Dialog;
using Dorvimex.Game.Stage.Wall;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Tests
{
    /// <summary>
    /// A scene opened over Game by the game's OpenButton ("Open" + scene name in the canvas); the
    /// scene holds its SceneContext (with the given installers) and what build adds. RoomB has the
    /// example's walls too.
    /// </summary>
    public abstract class DialogTest : GameTest
    {
        protected void StartGameWith(string scene, Action build, params Type[] installers)
        {
            StartGame(canvas =>
            {
                Wire(Make("Open" + scene, canvas.transform, typeof(Button), typeof(OpenButton)), "_openSceneName", scene);
                Scenes.Walls.RoomGameObjectList[RoomType.RoomB] = Scenes.Walls.RoomGameObjectList[RoomType.RoomA];
            });
            StandIn.RegisterScene(scene, () =>
            {
                var context = Make(scene + "Context", null, typeof(SceneContext)).GetComponent<SceneContext>();
                foreach (var installer in installers) context.Installers.Add((MonoInstaller)Make(installer.Name, null, installer).GetComponent(installer));
                build();
            });
        }

        protected static GameObject Make(string name, Transform parent, params Type[] components) => Scenes.Make(name, parent, components);

        /// <summary>Fills serialized fields of the object's last component: name, value, name, value...</summary>
        protected static GameObject Wire(GameObject gameObject, params object[] fields)
        {
            var components = gameObject.GetComponents<Component>();
            for (var i = 0; i < fields.Length; i += 2) StandIn.Set(components[^1], (string)fields[i], fields[i + 1]);
            return gameObject;
        }

        protected static CanvasGroup Group(string name) => Find(name).GetComponent<CanvasGroup>();
    }
}
