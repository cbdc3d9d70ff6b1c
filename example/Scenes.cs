/*
 * Builds the boot, title and game scenes in code and registers each builder under its scene name,
 * so a scene's objects are created only when that scene loads. Each builder creates objects with
 * Make, then fills private serialized fields through StandIn.Set, using the field names the
 * components declare. The game builder also stores its item, caption, wall and panel tables in the
 * static properties and returns its canvas. Register passes that canvas to an optional callback,
 * which can add more to the game scene. Loops over enums give every item, caption, wall and sound
 * effect a matching entry.
 */
using System;
using System.Collections.Generic;
using Dorvimex.Ads;
using Dorvimex.Common.Audio;
using Dorvimex.Common.Texts;
using Dorvimex.Common.UI;
using Dorvimex.Game.Caption;
using Dorvimex.Game.Installers;
using Dorvimex.Game.Items;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Stage;
using Dorvimex.Game.Stage.Room0;
using Dorvimex.Game.Stage.Wall;
using Dorvimex.Game.Stage.Wall.UI;
using Dorvimex.Systems;
using Dorvimex.Systems.Installers;
using Dorvimex.Title;
using Dorvimex.Title.CheckDelSaveData;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Example
{
    /// <summary>
    /// What the scene files hold (engine data): the boot, title and game scenes built in code and
    /// registered with the engine stand-in. Placeholder sprites and clips are blank.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// These are set each time the Game scene is built and are null before that; a rebuild
        /// replaces them with new instances.
        /// </summary>
        public static ItemTable Items { get; private set; }
        public static CaptionTable Captions { get; private set; }
        public static PanelPrefabTable Panels { get; private set; }
        public static WallPrefabTable Walls { get; private set; }

        /// <summary>
        /// Creates a named object and attaches it under parent; a null parent leaves it at the
        /// root. worldPositionStays is false, so the local transform is kept as is. The component
        /// types are then added in the order given.
        /// </summary>
        public static GameObject Make(string name, Transform parent, params Type[] components)
        {
            var gameObject = new GameObject(name);
            gameObject.transform.SetParent(parent, false);
            foreach (var type in components) gameObject.AddComponent(type);
            return gameObject;
        }

        /// <summary>
        /// Looks an object up by name and returns one of its components. The name must exist,
        /// because Find's result is used without a null check.
        /// </summary>
        public static T Get<T>(string name) => StandIn.Find(name).GetComponent<T>();

        /// <summary>
        /// Puts the same string in both languages, so TextTranslator returns it whatever the system
        /// language is.
        /// </summary>
        public static TextUnit Text(string text) => new TextUnit { japanese = text, english = text };

        /// <summary>Registers Boot, Title and Game; a caller may add more to the game scene.</summary>
        public static void Register(Action<GameObject> moreGame = null)
        {
            // Builders are passed here, not called, so each scene's objects are created only when
            // the engine loads that scene.
            StandIn.RegisterScene("Boot", BuildBoot);
            StandIn.RegisterScene("Title", BuildTitle);
            StandIn.RegisterScene("Game", () =>
            {
                var canvas = BuildGame();
                // Runs after the game scene is complete and receives its canvas. Extra objects can
                // be parented to the canvas and can read the tables that BuildGame stored.
                moreGame?.Invoke(canvas);
            });
        }

        private static void BuildBoot()
        {
            // One object holds two AudioSources. The first is wired as the effect source and the
            // second as the music source.
            var audio = Make("AudioManager", null, typeof(AudioManager), typeof(AudioSource), typeof(AudioSource));
            var sources = audio.GetComponents<AudioSource>();
            var manager = audio.GetComponent<AudioManager>();
            var clips = new List<AudioClip>();
            // Adds one clip per SoundEffect in value order, so a clip's index equals its enum
            // value. For example, Pi (value 7) lands at index 7, and the list ends with 20
            // entries, which matches AudioManager's lookup by (int)soundEffect.
            foreach (SoundEffect effect in Enum.GetValues(typeof(SoundEffect))) clips.Add(new AudioClip(effect.ToString()));
            StandIn.Set(manager, "_seSource", sources[0]);
            StandIn.Set(manager, "_bgmSource", sources[1]);
            StandIn.Set(manager, "_soundEffectClips", clips);
            StandIn.Set(manager, "_normalBgm", new AudioClip("NormalBgm"));
            StandIn.Set(manager, "_endingBgm", new AudioClip("EndingBgm"));
            var adMob = Make("AdMob", null, typeof(AdMobReward));

            // The system installer gets the audio and ad objects, and the settings asset carries
            // the global and ad data. Both are added to the scene context, whose container injects
            // them.
            var system = Make("SystemInstaller", null, typeof(SystemInstaller)).GetComponent<SystemInstaller>();
            StandIn.Set(system, "_audioManager", audio);
            StandIn.Set(system, "_adMobGameObject", adMob);
            var settings = ScriptableObject.CreateInstance<SystemSettings>();
            settings._globalData = new GlobalData
            {
                _googlePlayReviewUrlJp = "https://play.example/review?hl=ja", _googlePlayReviewUrlEn = "https://play.example/review?hl=en",
                _tweetTextJp = "脱出しました", _tweetTextEn = "I escaped",
            };
            settings._adMobData = new AdMobData { _rewardAdUnitIdAndroid = "reward-unit" };
            var context = Make("SceneContext", null, typeof(SceneContext)).GetComponent<SceneContext>();
            context.Installers.Add(system);
            context.ScriptableObjectInstallers.Add(settings);

            // Puts the three startup components together on one root object.
            Make("Loader", null, typeof(InitialSceneLoader), typeof(InitialHintSaveFile), typeof(InitialCheckGooglePlayDeveloperService));
        }

        private static void BuildTitle()
        {
            // The title scene gets its own context, filled by TitleSceneInstaller.
            var context = Make("TitleContext", null, typeof(SceneContext)).GetComponent<SceneContext>();
            context.Installers.Add(Make("TitleInstaller", null, typeof(TitleSceneInstaller)).GetComponent<TitleSceneInstaller>());
            Make("StartButton", null, typeof(Trigger), typeof(TitleStartPresenter));
            // The delete-save check dialog is a root object with a CanvasGroup. NewGameButton is
            // created as its child, so the button belongs to the dialog's hierarchy.
            var dialog = Make("CheckDelSaveData", null, typeof(CanvasGroup), typeof(CheckDelSaveDataView), typeof(CheckDelSaveDataPresenter));
            Make("NewGameButton", dialog.transform, typeof(Trigger), typeof(StartButtonPresenter));
        }

        private static GameObject BuildGame()
        {
            // Every ItemType, None included, gets a meta entry with named sprites and weight 100,
            // so a lookup by any item value finds an entry.
            var itemTable = Items = ScriptableObject.CreateInstance<ItemTable>();
            foreach (ItemType item in Enum.GetValues(typeof(ItemType)))
            {
                itemTable.itemMetaList[item] = new ItemTable.ItemMeta
                {
                    listImage = new Sprite(item.ToString()), modalImageFront = new Sprite(item + "Front"), modalImageBack = new Sprite(item + "Back"),
                    descriptionUnit = Text("About " + item), Weight = 100, weightImage = new Sprite(item + "Weight"),
                };
            }
            var captionTable = Captions = ScriptableObject.CreateInstance<CaptionTable>();
            // Every CaptionType gets a text, None included. CaptionModel never emits None, so that
            // entry is never shown.
            foreach (CaptionType type in Enum.GetValues(typeof(CaptionType))) captionTable.captionList[type] = Text(type + " text");

            // The installer is created before the context so it can go into the context's
            // installer list; its fields are filled near the end of this method.
            var installer = Make("GameInstaller", null, typeof(GameInstaller)).GetComponent<GameInstaller>();
            var context = Make("GameContext", null, typeof(SceneContext)).GetComponent<SceneContext>();
            context.Installers.Add(installer);
            var canvas = Make("Canvas", null);
            var stage = Make("Stage", canvas.transform, typeof(WallZoomView), typeof(WallZoomPresenter));
            // The stage starts at Config.NormalScale on x and y, with z kept at 1.
            stage.transform.localScale = new Vector3(Config.NormalScale, Config.NormalScale, 1);
            // The room's fade cover sits under the canvas beside the stage, not inside it, so the
            // stage's scale does not apply to it. RoomView reaches it through _canvasGroup.
            var cover = Make("RoomCover", canvas.transform, typeof(CanvasGroup));
            var room = Make("Room", stage.transform, typeof(RoomView), typeof(RoomPresenter));
            StandIn.Set(room.GetComponent<RoomView>(), "_canvasGroup", cover.GetComponent<CanvasGroup>());
            // Only RoomA gets a wall set. It holds one prefab per WallType, and each wall's
            // presenter is given its own wall type.
            var walls = Walls = new WallPrefabTable();
            walls.RoomGameObjectList[RoomType.RoomA] = new WallPrefabTable.RoomGameObjectSet { WallList = new Dictionary<WallType, GameObject>() };
            foreach (WallType wallType in Enum.GetValues(typeof(WallType)))
            {
                var wall = StandIn.CreatePrefab("Wall" + wallType);
                wall.AddComponent<WallHorizontalView>();
                StandIn.Set(wall.AddComponent<WallHorizontalPresenter>(), "_wallType", wallType);
                walls.RoomGameObjectList[RoomType.RoomA].WallList[wallType] = wall;
            }
            // Only the north wall gets content, which matches the starting wall set on the
            // installer below.
            BuildNorthWall(walls.RoomGameObjectList[RoomType.RoomA].WallList[WallType.North].transform);
            StandIn.Set(room.GetComponent<RoomPresenter>(), "_wallPrefabTable", walls);

            // Creates one arrow per side, and each presenter is told its direction, Left (-1) or
            // Right (1).
            foreach (var direction in new[] { HorizontalDirection.Left, HorizontalDirection.Right })
            {
                var arrow = Make(direction + "Arrow", canvas.transform, typeof(Trigger), typeof(CanvasGroup), typeof(HorizontalArrowView), typeof(HorizontalArrowPresenter));
                StandIn.Set(arrow.GetComponent<HorizontalArrowPresenter>(), "_horizontalDirection", direction);
            }
            Make("BackArrow", canvas.transform, typeof(Trigger), typeof(CanvasGroup), typeof(BackArrowView), typeof(BackArrowPresenter));

            // Builds the inventory node prefab, with Frame holding the Cursor and ItemImage
            // children. The node's own components are added after the children exist, and the
            // presenter's _trigger is the node's own Trigger.
            var node = StandIn.CreatePrefab("Node");
            var frame = Make("Frame", node.transform, typeof(Image));
            Make("Cursor", frame.transform, typeof(CanvasGroup));
            Make("ItemImage", frame.transform, typeof(Image));
            foreach (var type in new[] { typeof(CanvasGroup), typeof(Trigger), typeof(NodeModel), typeof(NodeView), typeof(NodePresenter) }) node.AddComponent(type);
            StandIn.Set(node.GetComponent<NodePresenter>(), "_trigger", node.GetComponent<Trigger>());
            // ItemCreatorView gets the scroll rect, the content object and the node prefab. The
            // installer below binds this same view.
            var inventory = Make("Inventory", canvas.transform, typeof(ScrollRect), typeof(ItemCreatorView), typeof(InventoryPresenter));
            var content = Make("InventoryContent", inventory.transform);
            var creator = inventory.GetComponent<ItemCreatorView>();
            StandIn.Set(creator, "_scrollRect", inventory.GetComponent<ScrollRect>());
            StandIn.Set(creator, "_content", content);
            StandIn.Set(creator, "_inventoryNodePrefab", node);

            // The caption view writes to the Text on its own object, and the presenter reads texts
            // from the caption table built above.
            var caption = Make("Caption", canvas.transform, typeof(Text), typeof(CaptionView), typeof(CaptionPresenter));
            StandIn.Set(caption.GetComponent<CaptionView>(), "_text", caption.GetComponent<Text>());
            StandIn.Set(caption.GetComponent<CaptionPresenter>(), "_captionTable", captionTable);

            // The save flag model sits at the root, outside the canvas.
            var saveFlag = Make("SaveFlag", null, typeof(SaveFlagModel));
            // RoomA and North match the only room and wall that were given content above; a saved
            // viewpoint overrides this start.
            StandIn.Set(installer, "_initialRoomSettings", new InitialRoomSettings { InitialRoomType = RoomType.RoomA, InitialWallType = WallType.North });
            StandIn.Set(installer, "_saveFlagModel", saveFlag.GetComponent<SaveFlagModel>());
            StandIn.Set(installer, "_itemCreatorView", creator);
            StandIn.Set(installer, "_itemTable", itemTable);
            StandIn.Set(installer, "_itemFrameSpriteData", new ItemFrameSpriteData { itemFrameNormal = new Sprite("FrameNormal"), itemFrameUsed = new Sprite("FrameUsed") });
            // The panel table starts empty. It is also kept in Panels, so the moreGame callback
            // can fill it.
            StandIn.Set(installer, "_panelPrefabTable", Panels = ScriptableObject.CreateInstance<PanelPrefabTable>());
            // The returned canvas is what Register passes to its callback.
            return canvas;
        }

        /// <summary>The herbarium (zoomed in for its flowers) and a hold point with the yarn.</summary>
        private static void BuildNorthWall(Transform wall)
        {
            // Places the herbarium at local position (20, 10, 0) on the north wall and gives it
            // Caption1 as its caption id.
            var herbarium = Make("Herbarium", wall, typeof(StageTrigger), typeof(ZoomInPresenter), typeof(HerbariumModel));
            herbarium.transform.localPosition = new Vector3(20, 10, 0);
            StandIn.Set(herbarium.GetComponent<ZoomInPresenter>(), "_captionId", CaptionType.Caption1);
            // All the flowers share this one list of four sprites.
            var sprites = new FlowerSpriteData();
            for (var i = 0; i < 4; i++) sprites.flowerSpriteList.Add(new Sprite("Flower" + i));
            for (var i = 0; i < 4; i++)
            {
                // Each flower is marked for zoom-in, gets its index from 0 to 3, and shares the
                // herbarium's model and the sprite list.
                var flower = Make("Flower" + i, herbarium.transform, typeof(StageTrigger), typeof(Image), typeof(FlowerView), typeof(FlowerPresenter));
                StandIn.Set(flower.GetComponent<StageTrigger>(), "_isForZoomIn", true);
                var presenter = flower.GetComponent<FlowerPresenter>();
                StandIn.Set(presenter, "_flowerIndex", i);
                StandIn.Set(presenter, "_herbariumModel", herbarium.GetComponent<HerbariumModel>());
                StandIn.Set(presenter, "_flowerSpriteData", sprites);
            }
            // Creates a hold point on the wall with the save suffix WallNorthYarn and the starting
            // item Yarn.
            var holdPoint = Make("YarnPoint", wall, typeof(StageTrigger), typeof(ItemHoldPointModel), typeof(ItemHoldPointView), typeof(ItemHoldPointPresenter));
            StandIn.Set(holdPoint.GetComponent<ItemHoldPointModel>(), "_saveSuffix", "WallNorthYarn");
            StandIn.Set(holdPoint.GetComponent<ItemHoldPointModel>(), "_initItem", ItemType.Yarn);
        }
    }
}
