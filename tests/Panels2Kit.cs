/*
 * Builds the part-2 panel prefabs in code and starts the game with one of them. Start saves an
 * optional inventory, then inside the StartGame callback creates PanelParent, a single Open button
 * aimed at the panel, and that panel's prefab registered under its type. Each builder composes a
 * root with Panel and its children with Add and Hold, which write private serialized fields by
 * name through StandIn.Set. The remaining helpers tap objects, resolve child paths, and read back
 * inventory, played clip names and the saved clear list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvimex.Common.UI;
using Dorvimex.Game.Items;
using Dorvimex.Game.Panels;
using Dorvimex.Game.Panels.NineBlock;
using Dorvimex.Game.Panels.PlayingCards;
using Dorvimex.Game.Panels.RedClock;
using Dorvimex.Game.Panels.SymbolButtons;
using Dorvimex.Game.Panels.VendingMachine;
using Dorvimex.Game.Panels.WoodBallStand;
using Dorvimex.Game.Stage;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Dorvimex.Common.Audio;
using Zenject;

namespace Tests
{
    /// <summary>Panel prefabs of part 2 built in code (engine data), the panel parent and the
    /// panel's open button in the game canvas, and what the tests read back.</summary>
    public abstract partial class Panels2Kit : GameTest
    {
        /// <summary>
        /// The six ball items that WoodBallStand's stands accept, also used as the keys of its
        /// small-ball sprite table.
        /// </summary>
        protected static readonly ItemType[] Balls = { ItemType.BlueBall, ItemType.GreenBall, ItemType.PurpleBall, ItemType.RedBall, ItemType.WhiteBall, ItemType.YellowBall };

        /// <summary>Starts the game holding these items, with the panel's prefab and its open button.</summary>
        protected void Start(PanelType type, params ItemType[] inventory)
        {
            // An empty inventory writes nothing, so no inventory key is saved in that case.
            if (inventory.Length > 0) ES3.Save("InventoryModel_ItemList", inventory.ToList());
            StartGame(canvas =>
            {
                Scenes.Make("PanelParent", canvas.transform, typeof(PanelCreatorView), typeof(PanelParentPresenter));
                // The button is named just Open, so tests open the panel with Tap("Open"). Only
                // one panel type is wired per game.
                Add(canvas.transform, "Open", T(typeof(Trigger), typeof(PanelOpenPresenter)), ("_targetPanel", type));
                // Any type not listed falls to WoodBallStand. It is the only builder that takes
                // the canvas, because its small stands go there.
                Scenes.Panels.PanelGameObjectList[type] = type switch
                {
                    PanelType.NineBlock => NineBlock(),
                    PanelType.PlayingCards => PlayingCards(),
                    PanelType.RedClock => RedClock(),
                    PanelType.SymbolButtons => SymbolButtons(),
                    PanelType.VendingMachine => VendingMachine(),
                    _ => WoodBallStand(canvas.transform),
                };
            });
        }

        private static GameObject Add(Transform parent, string name, Type[] components, params (string field, object value)[] fields)
        {
            var gameObject = Scenes.Make(name, parent, components);
            foreach (var (field, value) in fields)
            {
                // For each pair, the value goes to the first component whose type declares a
                // non-public instance field of that name. Public fields and private fields of base
                // classes are not found this way. If no component matches, First throws
                // InvalidOperationException.
                StandIn.Set(gameObject.GetComponents<Component>().First(c => c.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) != null), field, value);
            }
            return gameObject;
        }

        /// <summary>
        /// Shorthand that turns its arguments into a Type array.
        /// </summary>
        private static Type[] T(params Type[] types) => types;

        /// <summary>A panel root: its installer in a GameObjectContext where the code has one, the
        /// model and views, and the cleared presenters.</summary>
        private static GameObject Panel(PanelType type, Type installer, params Type[] components)
        {
            var root = StandIn.CreatePrefab(type.ToString());
            // The installer is added and becomes the only entry in the GameObjectContext; the cast
            // throws if the type is not a MonoInstaller. A null installer leaves the root without
            // a context.
            if (installer != null) root.AddComponent<GameObjectContext>().Installers.Add((MonoInstaller)root.AddComponent(installer));
            // PanelView and both cleared presenters are appended after the given components on
            // every root.
            foreach (var component in components.Concat(T(typeof(PanelView), typeof(PanelClearedPresenter), typeof(ClearWhenPanelClosePresenter)))) root.AddComponent(component);
            return root;
        }

        /// <summary>
        /// A hold point with trigger, model, view and presenter, plus any extra types. It starts
        /// holding init, allows putting, gets suffix as its save suffix, and maps each puttable
        /// item to a sprite named item + "Held".
        /// </summary>
        private static GameObject Hold(Transform parent, string name, string suffix, ItemType init, ItemType[] puttable, params Type[] more) =>
            Add(parent, name, T(typeof(Trigger), typeof(ItemHoldPointModel), typeof(ItemHoldPointView), typeof(ItemHoldPointPresenter)).Concat(more).ToArray(),
                ("_saveSuffix", suffix), ("_initItem", init), ("_canPutItem", true),
                ("_holdPossibleItemSpriteList", puttable.ToDictionary(i => i, i => new Sprite(i + "Held"))));

        private static GameObject NineBlock()
        {
            var sprites = ScriptableObject.CreateInstance<BlockSpriteData>();
            // Nine sprites, Block0 to Block8, shared by both prefabs. Tests identify a block by
            // the digit after "Block".
            sprites.spriteList = Enumerable.Range(0, 9).Select(i => new Sprite("Block" + i)).ToList();
            var block = StandIn.CreatePrefab("Block");
            foreach (var type in T(typeof(Image), typeof(Trigger), typeof(BlockView), typeof(BlockPresenter))) block.AddComponent(type);
            StandIn.Set(block.GetComponent<BlockPresenter>(), "_blockSpriteData", sprites);
            var last = StandIn.CreatePrefab("LastBlock");
            foreach (var type in T(typeof(Image), typeof(CanvasGroup), typeof(BlockView), typeof(LastBlockPresenter))) last.AddComponent(type);
            // The last block starts transparent; the tests expect it to show only after the puzzle
            // clears.
            last.GetComponent<CanvasGroup>().alpha = 0;
            StandIn.Set(last.GetComponent<LastBlockPresenter>(), "_blockSpriteData", sprites);
            // NineBlock has no installer. InitNineBlockView creates its blocks from the two
            // prefabs set next.
            var root = Panel(PanelType.NineBlock, null, typeof(NineBlockModel), typeof(InitNineBlockView), typeof(NineBlockPresenter));
            StandIn.Set(root.GetComponent<InitNineBlockView>(), "_blockPrefab", block);
            StandIn.Set(root.GetComponent<InitNineBlockView>(), "_lastBlockPrefab", last);
            return root;
        }

        private static GameObject PlayingCards()
        {
            var root = Panel(PanelType.PlayingCards, typeof(PlayingCardsInstaller), typeof(PlayingCardsModel));
            var cards = new[] { ItemType.HeartCard10, ItemType.HeartCard11, ItemType.HeartCard12, ItemType.HeartCard13 };
            // Four empty hold points, each taking any of the four heart cards, saved under
            // suffixes PlayingCards0 to PlayingCards3 and each carrying a FramePresenter.
            for (var i = 0; i < 4; i++) Hold(root.transform, "Card" + i, "PlayingCards" + i, ItemType.None, cards, typeof(FramePresenter));
            return root;
        }

        private static GameObject RedClock()
        {
            var root = Panel(PanelType.RedClock, null, typeof(RedClockModel));
            var model = root.GetComponent<RedClockModel>();
            // The model's sound is Switch, while the Face button gets Cut.
            StandIn.Set(model, "_soundEffect", SoundEffect.Switch);
            var shortHand = Add(root.transform, "ShortHand", T(typeof(CanvasGroup), typeof(HandView)));
            // One child per ShortHandType under ShortHand, named after the value, each presenter
            // wired to the shared model.
            foreach (ShortHandType hand in Enum.GetValues(typeof(ShortHandType)))
            {
                Add(shortHand.transform, hand.ToString(), T(typeof(CanvasGroup), typeof(HandView), typeof(ShortHandPresenter)), ("_redClockModel", model), ("_shortHandType", hand));
            }
            var minuteHand = Add(root.transform, "MinuteHand", T(typeof(CanvasGroup), typeof(HandView)));
            // MinuteUp and MinuteDown differ only in _isUpwardMinuteHand.
            foreach (var up in new[] { true, false })
            {
                Add(minuteHand.transform, up ? "MinuteUp" : "MinuteDown", T(typeof(CanvasGroup), typeof(HandView), typeof(MinuteHandPresenter)), ("_redClockModel", model), ("_isUpwardMinuteHand", up));
            }
            // Face gets the two parent HandViews rather than their children. Up, Down and Set all
            // drive the same model.
            Add(root.transform, "Face", T(typeof(Trigger), typeof(PutHandsButtonPresenter)), ("_redClockModel", model),
                ("_shortHandView", shortHand.GetComponent<HandView>()), ("_minuteHandView", minuteHand.GetComponent<HandView>()), ("_soundEffect", SoundEffect.Cut));
            Add(root.transform, "Up", T(typeof(Trigger), typeof(UpButtonPresenter)), ("_redClockModel", model));
            Add(root.transform, "Down", T(typeof(Trigger), typeof(DownButtonPresenter)), ("_redClockModel", model));
            Add(root.transform, "Set", T(typeof(Trigger), typeof(SetButtonPresenter)), ("_redClockModel", model));
            return root;
        }

        private static GameObject SymbolButtons()
        {
            var root = Panel(PanelType.SymbolButtons, null, typeof(SymbolButtonsModel));
            foreach (SymbolType symbol in Enum.GetValues(typeof(SymbolType)))
            {
                // One button per SymbolType, named after it and starting at alpha 0.
                var button = Add(root.transform, symbol.ToString(), T(typeof(Trigger), typeof(CanvasGroup), typeof(SymbolTriggerPresenter)),
                    ("_symbolType", symbol), ("_symbolButtonsModel", root.GetComponent<SymbolButtonsModel>()));
                button.GetComponent<CanvasGroup>().alpha = 0;
            }
            return root;
        }

        private static GameObject VendingMachine()
        {
            var root = Panel(PanelType.VendingMachine, typeof(VendingMachineInstaller), typeof(VendingMachineModel));
            for (var i = 0; i < 18; i++)
            {
                var bottle = Add(root.transform, "Bottle" + i, T(typeof(Trigger), typeof(BottleView), typeof(BottlePresenter)), ("_index", i));
                // Each bottle gets child groups Idle, Lit and Cleared, set next as the view's
                // non-act, act and cleared groups in that order.
                var groups = new[] { "Idle", "Lit", "Cleared" }.Select(n => Add(bottle.transform, n, T(typeof(CanvasGroup))).GetComponent<CanvasGroup>()).ToArray();
                StandIn.Set(bottle.GetComponent<BottleView>(), "_nonActCanvasGroup", groups[0]);
                StandIn.Set(bottle.GetComponent<BottleView>(), "_actCanvasGroup", groups[1]);
                StandIn.Set(bottle.GetComponent<BottleView>(), "_clearedCanvasGroup", groups[2]);
            }
            // Six LEDs, told apart only by _index.
            for (var i = 0; i < 6; i++) Add(root.transform, "VerticalLed" + i, T(typeof(CanvasGroup), typeof(VerticalLedBlink)), ("_index", i));
            var coins = new[] { ItemType.CoinGold, ItemType.CoinSilver };
            // Coin and Tray both take gold or silver coins and start empty; they differ only by
            // save suffix. Led watches the coin point, and Change links the tray and coin points.
            var coin = Hold(root.transform, "Coin", "WallNorthCoin", ItemType.None, coins).GetComponent<ItemHoldPointModel>();
            var tray = Hold(root.transform, "Tray", "WallNorthOtsuri", ItemType.None, coins).GetComponent<ItemHoldPointModel>();
            Add(root.transform, "Led", T(typeof(CanvasGroup), typeof(LedPresenter)), ("_itemHoldPointModel", coin));
            Add(root.transform, "Change", T(typeof(Trigger), typeof(CanvasGroup), typeof(OtsuriPresenter)), ("_otsuriItemHoldPointModel", tray), ("_coinItemHoldPointModel", coin));
            return root;
        }

        private static GameObject WoodBallStand(Transform room)
        {
            var root = Panel(PanelType.WoodBallStand, null, typeof(WoodBallStandModel));
            var table = ScriptableObject.CreateInstance<SmallBallSpriteTable>();
            foreach (var ball in Balls) table.list[ball] = new Sprite(ball + "Small");
            for (var i = 0; i < 6; i++)
            {
                // Stand 2 alone starts holding YellowBall, and every stand accepts all six balls.
                Hold(root.transform, "Stand" + i, "WoodBallStand" + i, i == 2 ? ItemType.YellowBall : ItemType.None, Balls, typeof(StandPresenter));
                // GetChild(i) is the stand Hold just added, because each pass adds exactly one
                // child to root. The small stands go to the room, which keeps that index right.
                StandIn.Set(root.transform.GetChild(i).GetComponent<StandPresenter>(), "_woodBallStandModel", root.GetComponent<WoodBallStandModel>());
                StandIn.Set(root.transform.GetChild(i).GetComponent<StandPresenter>(), "_standIndex", i);
                Add(room, "SmallStand" + i, T(typeof(Image), typeof(CanvasGroup), typeof(SmallWoodBallStandView), typeof(SmallWoodBallStandPresenter)),
                    ("_smallBallSpriteTable", table), ("_standIndex", i));
            }
            return root;
        }

        /// <summary>Taps an object and lets the given time pass; whether the tap reached it.</summary>
        protected static bool Click(GameObject target, float seconds = 0.5f)
        {
            var reached = StandIn.Click(target);
            StandIn.Run(seconds);
            return reached;
        }

        /// <summary>
        /// The first segment is found with Find and the rest is searched beneath it:
        /// "NineBlock/LastBlock" finds NineBlock, then its child LastBlock. A path without '/'
        /// makes IndexOf return −1, so the whole path is looked up again as a child of itself.
        /// </summary>
        protected static GameObject In(string path) => Find(path.Split('/')[0]).transform.Find(path.Substring(path.IndexOf('/') + 1)).gameObject;

        protected static float Alpha(string path) => In(path).GetComponent<CanvasGroup>().alpha;

        /// <summary>Selects the item in the inventory bar (a tap on its node) unless it is selected.</summary>
        protected static void Use(ItemType item)
        {
            // Throws if no node in the inventory bar holds the item; otherwise the first matching
            // node is used.
            var node = Find("InventoryContent").transform.Cast<Transform>().Select(t => t.GetComponent<NodeModel>()).First(n => n.Item.Value == item);
            if (!node.IsUsed.Value) Click(node.gameObject, 0.1f);
        }

        protected static List<ItemType> Inventory() => ES3.Load<List<ItemType>>("InventoryModel_ItemList");

        /// <summary>
        /// Names of the clips played on the first AudioSource of AudioManager, in play order.
        /// </summary>
        protected static List<string> Sounds() => Find("AudioManager").GetComponents<AudioSource>()[0].Played.Select(c => c.name).ToList();

        /// <summary>
        /// False when no clear list is saved. A saved list without the type throws
        /// KeyNotFoundException.
        /// </summary>
        protected static bool Cleared(PanelType type) => ES3.KeyExists("PanelModel_ClearList") && ES3.Load<Dictionary<PanelType, bool>>("PanelModel_ClearList")[type];

        /// <summary>
        /// Replaces the whole saved list with a single cleared entry.
        /// </summary>
        protected static void SaveCleared(PanelType type) => ES3.Save("PanelModel_ClearList", new Dictionary<PanelType, bool> { [type] = true });
    }
}
