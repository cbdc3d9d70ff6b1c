/*
 * Tests item hold points, inventory nodes and the item modal on the stage. Each test seeds the
 * inventory or the hold-point keys in ES3 before Start, then taps objects by name and reads
 * models, canvas groups, sprites, sounds and captions. Hold points save under ItemHoldPointModel
 * plus a suffix, and the inventory saves under InventoryModel_ItemList. Because Tap reports
 * whether the click reached anything, a false result shows that a point has stopped taking
 * raycasts.
 */
using System.Collections.Generic;
using System.Linq;
using Dorvimex.Game.Items;
using Dorvimex.Game.Items.Modal;
using Dorvimex.Game.Stage;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ItemsTests : StageKit
    {
        /// <summary>
        /// Reads the reactive HoldItem of the named point's ItemHoldPointModel.
        /// </summary>
        private static ItemType Held(string point) => Find(point).GetComponent<ItemHoldPointModel>().HoldItem.Value;

        [Fact]
        public void TakingFromAHoldPointPutsTheItemIntoTheInventory()
        {
            Start();
            Assert.True(Tap("YarnPoint"));
            Assert.Equal(new[] { ItemType.Yarn }, Inventory.ItemList);
            // Taking an item selects it and shows it at once, and exactly one Lapu2 plays.
            Assert.Equal((ItemType.Yarn, ItemType.Yarn), (Inventory.UsedItem.Value, Inventory.ShowedItem.Value));
            Assert.Equal(new[] { "Lapu2" }, Sounds());
            Assert.Equal(ItemType.None, ES3.Load<ItemType>("ItemHoldPointModelWallNorthYarn"));
            // After taking, the point hides and blocks no raycasts, so a second tap reaches
            // nothing.
            Assert.Equal((0f, false), (Group("YarnPoint").alpha, Group("YarnPoint").blocksRaycasts));
            Assert.False(Tap("YarnPoint"));
        }

        [Fact]
        public void PuttingAcceptsOnlyListedItemsAndTheCaptionPointAnswersListedItems()
        {
            // The saved inventory order is WoodChair then Yarn; a put uses whichever item is
            // selected.
            SaveInventory(ItemType.WoodChair, ItemType.Yarn);
            Start();
            Select(ItemType.Yarn);
            // Yarn is not accepted at ChairPoint: nothing is held, and the caption point answers
            // with the second caption.
            Tap("ChairPoint");
            Assert.Equal(ItemType.None, Held("ChairPoint"));
            Assert.Equal(new[] { "Caption2 text" }, Captions());
            Select(ItemType.WoodChair);
            Tap("ChairPoint");
            Assert.Equal(ItemType.WoodChair, Held("ChairPoint"));
            Assert.Equal(ItemType.WoodChair, ES3.Load<ItemType>("ItemHoldPointModelChair"));
            Assert.Equal(("WoodChairHeld", 1f), (Sprite("ChairPoint"), Group("ChairPoint").alpha));
            Assert.Equal(new[] { ItemType.Yarn }, Inventory.ItemList);
            // Still one caption, so a successful put adds none.
            Assert.Single(Captions());
            // ClockReach becomes interactable only while the chair is held.
            Assert.True(Group("ClockReach").interactable);
            Tap("ChairPoint");
            Assert.Equal(ItemType.None, Held("ChairPoint"));
            Assert.Equal(0f, Group("ChairPoint").alpha);
            // Tapping the held point takes the chair back, and it is appended after Yarn.
            Assert.Equal(new[] { ItemType.Yarn, ItemType.WoodChair }, Inventory.ItemList);
            Assert.False(Group("ClockReach").interactable);
        }

        [Fact]
        public void HoldPointsRestoreTheirContentAndMisconfiguredPointsFail()
        {
            // Saves written before Start are restored at start: ChairPoint holds the chair and
            // YarnPoint holds nothing.
            ES3.Save("ItemHoldPointModelChair", ItemType.WoodChair);
            ES3.Save("ItemHoldPointModelWallNorthYarn", ItemType.None);
            Start();
            Assert.Equal(("WoodChairHeld", 1f), (Sprite("ChairPoint"), Group("ChairPoint").alpha));
            Assert.Equal((1f, true), (Group("ClockReach").alpha, Group("ClockReach").interactable));
            // Restoring plays no sound, unlike taking or putting.
            Assert.Empty(Sounds());
            Assert.False(Group("YarnPoint").blocksRaycasts);
            Assert.False(Group("EmptyPoint").blocksRaycasts);
            Assert.False(Tap("YarnPoint"));
            // The misconfigured point's NotImplementedException in ItemHoldPointPresenter.Start
            // ends up in the console log, and the test goes on.
            Assert.Contains("Error: NotImplementedException in ItemHoldPointPresenter.Start", Log.ToString());
        }

        [Fact]
        public void NodeTapsSelectThenInspectThenClear()
        {
            SaveInventory(ItemType.Yarn, ItemType.WoodChair);
            Start();
            // Nodes follow the saved list order, each showing its item's sprite.
            Assert.Equal(new[] { "Yarn", "WoodChair" }, Nodes().Select(n => n.transform.Find("Frame").Find("ItemImage").GetComponent<Image>().sprite.name));
            var frame = Nodes()[0].transform.Find("Frame");
            (string, float, float) Look() => (frame.GetComponent<Image>().sprite.name, frame.localPosition.y, frame.Find("Cursor").GetComponent<CanvasGroup>().alpha);
            // Three taps on one node cycle: select only, then also show with the frame raised to
            // 12 and the cursor visible, then clear both and drop the frame back to 0.
            TapNode(0);
            Assert.Equal((ItemType.Yarn, ItemType.None), (Inventory.UsedItem.Value, Inventory.ShowedItem.Value));
            Assert.Equal("FrameUsed", Look().Item1);
            TapNode(0);
            Assert.Equal((ItemType.Yarn, ItemType.Yarn), (Inventory.UsedItem.Value, Inventory.ShowedItem.Value));
            Assert.Equal(("FrameUsed", 12f, 1f), Look());
            TapNode(0);
            Assert.Equal((ItemType.None, ItemType.None), (Inventory.UsedItem.Value, Inventory.ShowedItem.Value));
            Assert.Equal(("FrameNormal", 0f, 0f), Look());
        }

        [Fact]
        public void AddingMakesANodeAndRemovingDestroysIt()
        {
            SaveInventory(ItemType.WoodChair);
            Start();
            Tap("YarnPoint");
            Assert.Equal(new[] { ItemType.WoodChair, ItemType.Yarn }, Nodes().Select(n => n.GetComponent<NodeModel>().Item.Value));
            // Only the newly taken item is marked as shown.
            Assert.Equal(new[] { false, true }, Nodes().Select(n => n.GetComponent<NodeModel>().IsShowed.Value));
            Assert.Equal(new List<ItemType> { ItemType.WoodChair, ItemType.Yarn }, ES3.Load<List<ItemType>>("InventoryModel_ItemList"));
            Select(ItemType.WoodChair);
            Tap("ChairPoint");
            // An extra 0.1 s beyond Tap's half second passes before the nodes are read; the
            // removed node must be gone by then.
            StandIn.Run(0.1f);
            Assert.Equal(new[] { ItemType.Yarn }, Nodes().Select(n => n.GetComponent<NodeModel>().Item.Value));
            Assert.Equal(new List<ItemType> { ItemType.Yarn }, ES3.Load<List<ItemType>>("InventoryModel_ItemList"));
        }

        [Fact]
        public void ModalShowsTheItemTurnsItOverAndAppliesARecipe()
        {
            SaveInventory(ItemType.HeartCard10, ItemType.CoinGold);
            Start();
            Assert.Equal((0f, false), (Group("Modal").alpha, Group("Modal").blocksRaycasts));
            // Two taps on the first node select it and then show it, as in the node cycle, which
            // opens the modal front side up.
            TapNode(0, 2);
            Assert.Equal((1f, "HeartCard10Front", "About HeartCard10"), (Group("Modal").alpha, Sprite("ModalImage"), Find("Description").GetComponent<Text>().text));
            Tap("Reverse");
            Assert.Equal("HeartCard10Back", Sprite("ModalImage"));
            Tap("Reverse");
            Assert.Equal("HeartCard10Front", Sprite("ModalImage"));
            // With the front shown and the gold coin selected, tapping the image applies the
            // recipe. Both items leave, HeartCard11 takes their place, and it becomes the shown
            // item.
            Select(ItemType.CoinGold);
            Tap("ModalImage");
            Assert.Equal(new[] { ItemType.HeartCard11 }, Inventory.ItemList);
            Assert.Contains("Cut", Sounds());
            Assert.Equal(("HeartCard11Front", ItemType.HeartCard11), (Sprite("ModalImage"), Inventory.ShowedItem.Value));
        }

        [Fact]
        public void RecipesAnswerOnlyTheirSideAndItemsAndTheModalResetsToTheFront()
        {
            SaveInventory(ItemType.BlueBall, ItemType.Yarn, ItemType.CoinGold);
            Start();
            var modal = Find("Modal").GetComponent<ModalModel>();
            TapNode(0, 2);
            Select(ItemType.Yarn);
            // Yarn on the front and CoinGold on the back both leave the list unchanged.
            Tap("ModalImage");
            Select(ItemType.CoinGold);
            Tap("Reverse");
            Tap("ModalImage");
            Assert.Equal(new[] { ItemType.BlueBall, ItemType.Yarn, ItemType.CoinGold }, Inventory.ItemList);
            Select(ItemType.Yarn);
            // Yarn on the back turns BlueBall into RedBall, appended at the end. Yarn itself stays
            // in the list.
            Tap("ModalImage");
            Assert.Equal(new[] { ItemType.Yarn, ItemType.CoinGold, ItemType.RedBall }, Inventory.ItemList);
            // Apart from any Lapu2, the only sound is one Piro.
            Assert.Equal(new[] { "Piro" }, Sounds().Where(s => s != "Lapu2"));
            // The result is shown front side up, even though the modal was on its back.
            Assert.Equal(("RedBallFront", false), (Sprite("ModalImage"), modal.IsBack.Value));
            Tap("Reverse");
            Select(ItemType.Yarn);
            // Tapping the selected Yarn node shows it and resets the modal to the front.
            TapNode(0);
            Assert.Equal(("YarnFront", false), (Sprite("ModalImage"), modal.IsBack.Value));
            Tap("Reverse");
            // A third tap clears the selection, which hides the modal and leaves it unturned.
            TapNode(0);
            Assert.Equal((0f, false), (Group("Modal").alpha, modal.IsBack.Value));
        }
    }
}
