/*
 * Builds the test Game scene: Start hands Build to StartGame, and Build adds hold points, use and
 * tap points, activators, doors, a second room, a name plate panel, the item modal and screen-fit
 * objects. Private fields are filled by reflection through KitExtensions.Set. The protected
 * helpers read the inventory nodes, played sounds and logged captions, and resolve models from the
 * Zenject container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldatia.Cafeteria;
using Dorvimex.Common.Audio;
using Dorvimex.Common.UI;
using Dorvimex.Game.Caption;
using Dorvimex.Game.Items;
using Dorvimex.Game.Items.Modal;
using Dorvimex.Game.Panel.NamePlate;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Stage;
using Dorvimex.Game.Stage.Room0;
using Dorvimex.Game.Stage.Wall;
using Dorvimex.Game.Stage.Wall.UI;
using Dorvimex.Game.UI;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Tests
{
    /// <summary>
    /// The example's Game scene plus, as the scene data would hold them, the points of these tests
    /// on the north wall prefab (RoomView builds and injects them), a second room, a name plate
    /// panel, the item modal and the screen fit objects.
    /// </summary>
    public abstract class StageKit : GameTest
    {
        /// <summary>
        /// Names of the red straw's parts. Each becomes a hidden child with an Animator and a
        /// CanvasGroup, wired into fields named "_" + name + "Animator" and "_" + name +
        /// "CanvasGroup".
        /// </summary>
        protected static readonly string[] Segments = { "start", "num7", "chain0", "num8", "chain1", "num6", "chain2", "num2", "end", "drop" };

        protected void Start() => StartGame(Build);

        private static void Build(GameObject canvas)
        {
            // Everything below goes onto RoomA's north-wall prefab from the scene's wall table.
            var wall = Scenes.Walls.RoomGameObjectList[RoomType.RoomA].WallList[WallType.North].transform;
            // The chair point starts empty and accepts only the wood chair. It also gets an
            // ItemHoldPointCaption set to Caption2 with a list holding Yarn.
            var chair = HoldPoint(wall, "ChairPoint", "Chair", ItemType.None, ItemType.WoodChair);
            Add(chair, typeof(ItemHoldPointCaption)).Set("_captionId", CaptionType.Caption2).Set("_itemList", new List<ItemType> { ItemType.Yarn });
            // The coin point starts holding gold and accepts gold or silver.
            var coin = HoldPoint(wall, "CoinPoint", "Coin", ItemType.CoinGold, ItemType.CoinGold, ItemType.CoinSilver);
            var jug = HoldPoint(wall, "JugPoint", "Jug", ItemType.None, ItemType.JugWithRedWater);
            StandIn.Set(jug.GetComponent<StageTrigger>(), "_isForZoomIn", true);
            // EmptyPoint keeps every field at its default. BadPoint accepts items, but its sprite
            // table is empty.
            Make("EmptyPoint", wall, typeof(StageTrigger), typeof(ItemHoldPointModel), typeof(ItemHoldPointView), typeof(ItemHoldPointPresenter));
            Make("BadPoint", wall, typeof(StageTrigger), typeof(ItemHoldPointModel), typeof(ItemHoldPointView), typeof(ItemHoldPointPresenter))
                .Set("_canPutItem", true).Set("_holdPossibleItemSpriteList", new Dictionary<ItemType, Sprite>());

            // The straw reads the jug point's model and shows Caption2. Its danger block is
            // created inside the same call and then hidden on the next line.
            var straw = Make("RedStraw", wall, typeof(RedStrawView), typeof(RedStrawPresenter)).Set("_itemHoldPointModel", jug.GetComponent<ItemHoldPointModel>())
                .Set("_captionType", CaptionType.Caption2).Set("_dangerBlockImage", Make("DangerBlock", wall, typeof(CanvasGroup), typeof(ActivatorViewWithFadeIn)));
            Find2(wall, "DangerBlock").GetComponent<CanvasGroup>().alpha = 0;
            foreach (var segment in Segments)
            {
                var part = Make(segment, straw.transform, typeof(Animator), typeof(CanvasGroup));
                part.GetComponent<CanvasGroup>().alpha = 0;
                straw.Set("_" + segment + "Animator", part.GetComponent<Animator>()).Set("_" + segment + "CanvasGroup", part.GetComponent<CanvasGroup>());
            }
            // ClockReach is bound to the chair point's model.
            Make("ClockReach", wall, typeof(CanvasGroup), typeof(ActivatorViewWithFadeIn), typeof(ClockReachCheckPresenter)).Set("_itemHoldPointModel", chair.GetComponent<ItemHoldPointModel>());

            var lockOpen = Make("LockOpen", wall, typeof(CanvasGroup), typeof(ActivatorViewWithFadeIn));
            // The lock saves under "Lock", accepts and consumes only the gold coin, plays WeightNg
            // and shows Caption2 on failure and Caption3 on success. It also activates LockOpen.
            Make("LockPoint", wall, typeof(StageTrigger), typeof(ItemUsePointModel), typeof(ItemUsePointPresenter)).Set("_saveSuffix", "Lock")
                .Set("_soundEffect", SoundEffect.WeightNg).Set("_canUseItemTypeList", new List<ItemType> { ItemType.CoinGold }).Set("_isConsumedItem", true)
                .Set("_failCaptionId", CaptionType.Caption2).Set("_successCaptionId", CaptionType.Caption3).Set("_otherActivateGameObjectList", new List<GameObject> { lockOpen });
            // The sound component is added only after the fields above are set, so WeightNg has
            // already gone to a component of the use point. This new component, coming last, takes
            // Success.
            Add(Find2(wall, "LockPoint"), typeof(ActivatorViewWithSe)).Set("_soundEffect", SoundEffect.Success);
            var lamp = Make("Lamp", wall, typeof(CanvasGroup), typeof(ActivatorViewWithFadeIn));
            // The switch saves under "Switch", plays the Switch sound and lights Lamp.
            Make("Switch", wall, typeof(StageTrigger), typeof(TapPointModel), typeof(TapPointPresenter), typeof(ActivatorViewWithSe)).Set("_saveSuffix", "Switch")
                .Set("_soundEffect", SoundEffect.Switch).Set("_otherActivateGameObjectList", new List<GameObject> { lamp });

            // FlagBox follows the saved "FlagBox" flag. It fades in, moves 10 units up and plays
            // Pi, with a delay of 0.5.
            Make("FlagBox", wall, typeof(CanvasGroup), typeof(ActivatorViewWithFadeIn), typeof(ActivatorViewWithMove), typeof(ActivatorViewWithSe), typeof(ActivatableFlagBoolPresenter))
                .Set("_saveDataKey", "FlagBox").Set("_moveValue", new Vector3(0, 10, 0)).Set("_soundEffect", SoundEffect.Pi).Set("_delay", 0.5f);
            // The shadow follows "ItemHoldPointModelChair", the same prefix-plus-suffix key the
            // chair point uses, and fades out for the wood chair.
            Make("ChairShadow", wall, typeof(CanvasGroup), typeof(ActivatorViewWithFadeOut), typeof(ActivatableFlagItemTypePresenter))
                .Set("_saveDataKey", "ItemHoldPointModelChair").Set("_itemType", ItemType.WoodChair);
            // The reward follows the Herbarium panel being cleared, shows Caption3 after 1 and
            // works with the coin point's model; its list of other objects is empty.
            Make("HerbariumReward", wall, typeof(CanvasGroup), typeof(ActivatorViewWithFadeIn), typeof(ActivatorViewWithZoomOut), typeof(ActivatorViewWithHoldItemMinus90), typeof(ActivatableWhenPanelClearedPresenter))
                .Set("_panelType", PanelType.Herbarium).Set("_captionId", CaptionType.Caption3).Set("_captionDelay", 1f)
                .Set("_itemHoldPointModel", coin.GetComponent<ItemHoldPointModel>()).Set("_otherActivateGameObjectList", new List<GameObject>());

            foreach (var name in new[] { "DoorA", "DoorB" })
            {
                // Both doors share the "Cafe" save suffix. Each gets its own closed and open
                // CanvasGroups and a "Way" object as its opened trigger.
                var door = Make(name, wall, typeof(StageTrigger), typeof(DoorModel), typeof(DoorView), typeof(DoorPresenter)).Set("_saveSuffix", "Cafe");
                door.Set("_closeCanvasGroup", Make(name + "Closed", door.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>())
                    .Set("_openCanvasGroup", Make(name + "Open", door.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>()).Set("_openedTrigger", Make(name + "Way", wall));
            }

            Make("RoomBDoor", wall, typeof(StageTrigger), typeof(RoomMovePresenter)).Set("_targetRoomType", RoomType.RoomB);
            // RoomB's entry is replaced by a new set that holds one horizontal-wall prefab for
            // every WallType value.
            var roomB = Scenes.Walls.RoomGameObjectList[RoomType.RoomB] = new WallPrefabTable.RoomGameObjectSet { WallList = new Dictionary<WallType, GameObject>() };
            foreach (WallType type in Enum.GetValues(typeof(WallType)))
            {
                var prefab = roomB.WallList[type] = StandIn.CreatePrefab("RoomB" + type);
                prefab.AddComponent<WallHorizontalView>();
                prefab.AddComponent<WallHorizontalPresenter>();
                prefab.Set("_wallType", type);
            }
            var far = Make("FarPoint", wall, typeof(StageTrigger), typeof(ZoomInPresenter));
            // The zoom-in point is placed away from the centre at (60, -50).
            far.transform.localPosition = new Vector3(60, -50, 0);

            // The name plate panel prefab has a FrontPlate child. It is registered under
            // PanelType.NamePlate, and PlateOpener on the canvas opens it.
            var panel = StandIn.CreatePrefab("NamePlatePanel");
            var front = Scenes.Make("FrontPlate", panel.transform, typeof(CanvasGroup), typeof(Trigger), typeof(FrontPlateView));
            foreach (var type in new[] { typeof(CanvasGroup), typeof(PanelView), typeof(NamePlatePresenter), typeof(NamePlateModel) }) panel.AddComponent(type);
            panel.Set("_frontPlate", front);
            Scenes.Panels.PanelGameObjectList[PanelType.NamePlate] = panel;
            Make("Panels", canvas.transform, typeof(PanelParentPresenter));
            Make("PlateOpener", canvas.transform, typeof(Trigger), typeof(PanelOpenPresenter)).Set("_targetPanel", PanelType.NamePlate);

            var modal = Make("Modal", canvas.transform, typeof(ModalPresenter));
            var recipes = ScriptableObject.CreateInstance<RecipeTable>();
            // Using gold on the shown HeartCard10 outputs HeartCard11 from the front, consumes the
            // coin and plays Cut. Using yarn on the blue ball outputs a red ball from the back
            // and, with isConsumedItem left unset, does not consume the yarn.
            recipes._list.Add(new RecipeTable.ItemRecipe { UsedItem = ItemType.CoinGold, ShowedItem = ItemType.HeartCard10, CanOutputFromFront = true, OutputItem = ItemType.HeartCard11, isConsumedItem = true, SoundEffect = SoundEffect.Cut });
            recipes._list.Add(new RecipeTable.ItemRecipe { UsedItem = ItemType.Yarn, ShowedItem = ItemType.BlueBall, CanOutputFromBack = true, OutputItem = ItemType.RedBall, SoundEffect = SoundEffect.Piro });
            // ModalImage is made earlier in this same chain, so Find2 can already find it when the
            // Image field is set.
            modal.Set("_recipeTable", recipes).Set("_reverseTrigger", Make("Reverse", modal.transform, typeof(Trigger)).GetComponent<Trigger>())
                .Set("_itemTrigger", Make("ModalImage", modal.transform, typeof(Image), typeof(Trigger)).GetComponent<Trigger>())
                .Set("_image", Find2(modal.transform, "ModalImage").GetComponent<Image>()).Set("_description", Make("Description", modal.transform, typeof(Text)).GetComponent<Text>());

            var fit = Make("Fit", canvas.transform, typeof(StageScale));
            ((RectTransform)fit.transform).sizeDelta = new Vector2(750, 1334);
            Make("Header", canvas.transform, typeof(HeaderPosition));
            Make("Cover", canvas.transform, typeof(CanvasGroup), typeof(InitialFadeOut));
        }

        private static GameObject HoldPoint(Transform wall, string name, string suffix, ItemType init, params ItemType[] canPut)
        {
            // Every accepted item gets a sprite named after it plus "Held".
            var point = Make(name, wall, typeof(StageTrigger), typeof(ItemHoldPointModel), typeof(ItemHoldPointView), typeof(ItemHoldPointPresenter))
                .Set("_saveSuffix", suffix).Set("_initItem", init).Set("_canPutItem", true)
                .Set("_holdPossibleItemSpriteList", canPut.ToDictionary(x => x, x => new Sprite(x + "Held")));
            return point;
        }

        private static GameObject Make(string name, Transform parent, params Type[] types) => Scenes.Make(name, parent, types);

        /// <summary>
        /// Returns the object so Set calls can be chained after the component is added.
        /// </summary>
        private static GameObject Add(GameObject gameObject, Type type)
        {
            gameObject.AddComponent(type);
            return gameObject;
        }

        private static GameObject Find2(Transform parent, string name) => parent.Find(name).gameObject;

        /// <summary>
        /// Call before Start so the inventory loads these items.
        /// </summary>
        protected static void SaveInventory(params ItemType[] items) => ES3.Save("InventoryModel_ItemList", items.ToList());

        /// <summary>
        /// The inventory nodes in their child order under InventoryContent.
        /// </summary>
        protected static List<GameObject> Nodes() => Find("InventoryContent").transform.Cast<Transform>().Select(t => t.gameObject).ToList();

        protected static void TapNode(int index, int times = 1)
        {
            for (var i = 0; i < times; i++)
            {
                // Each tap is followed by half a second of run time before the next tap or check.
                StandIn.Click(Nodes()[index]);
                StandIn.Run(0.5f);
            }
        }

        /// <summary>Selects (first tap) the node of that item.</summary>
        protected static void Select(ItemType item) => TapNode(Nodes().FindIndex(n => n.GetComponent<NodeModel>().Item.Value == item));

        /// <summary>
        /// Names of the clips played on the first AudioSource of AudioManager, in play order.
        /// </summary>
        protected static List<string> Sounds() => Find("AudioManager").GetComponents<AudioSource>()[0].Played.Select(c => c.name).ToList();

        /// <summary>
        /// Keeps log lines starting with "Caption: " and cuts off those 9 characters before
        /// trimming.
        /// </summary>
        protected string[] Captions() => Log.ToString().Split('\n').Where(l => l.StartsWith("Caption: ")).Select(l => l.Substring(9).Trim()).ToArray();

        /// <summary>
        /// Resolves from the container of the SceneContext on GameContext, so tests see the same
        /// models the scene uses.
        /// </summary>
        protected static T Resolve<T>() => (T)Find("GameContext").GetComponent<SceneContext>().Container.Resolve(typeof(T));

        protected static InventoryModel Inventory => Resolve<InventoryModel>();

        protected static PlayerViewpointModel Viewpoint => Resolve<PlayerViewpointModel>();

        protected static Vector3 Pos(string name) => Find(name).transform.localPosition;

        protected static CanvasGroup Group(string name) => Find(name).GetComponent<CanvasGroup>();

        /// <summary>
        /// Null when the Image has no sprite.
        /// </summary>
        protected static string Sprite(string name) => Find(name).GetComponent<Image>().sprite?.name;
    }

    internal static class KitExtensions
    {
        /// <summary>Fills the field on whichever component of the object declares it.</summary>
        public static GameObject Set(this GameObject gameObject, string field, object value)
        {
            var flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            // If several components declare the field, the last one GetComponents returns is
            // filled; if none declares it, Enumerable.Last throws InvalidOperationException.
            StandIn.Set(gameObject.GetComponents<Component>().Last(c => c.GetType().GetField(field, flags) != null), field, value);
            return gameObject;
        }
    }
}
