/*
 * Turns saved progress into a hint number from 0 to 14 by running a fixed sequence of checks
 * against ES3 save data and returning at the first step the player has not finished. Puzzle steps
 * read the saved "PanelModel_ClearList" dictionary, which maps each PanelType to a cleared flag.
 * The other steps read flags, or a held item saved under a key built from a prefix and a suffix.
 * The checks run in order, so a later step only counts once every earlier one has passed.
 */
using Dorvimex.Game.Panels;

namespace Dorvimex.Dialog.Hint
{
    /// <summary>
    /// ヒントを集計して帰す
    /// </summary>
    public static class HintProvider
    {
        /// <summary>
        /// Example: Herbarium cleared, the hanger flag saved as true and NineBlock cleared, but
        /// RedClock not cleared, gives 3. Once the clear list exists, every PanelType indexed below
        /// must be in it, because the Dictionary indexer throws for a missing key.
        /// </summary>
        public static int GetHintNumber()
        {
            // クリア済みパズルがゼロならヒント0
            if (!ES3.KeyExists("PanelModel_ClearList")) return 0;
            if (!ES3.Load<System.Collections.Generic.Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.Herbarium]) return 0;
            // 変なパネル操作が一回もなされてなければヒント1
            if (!ES3.KeyExists("ItemUsePointModelWallNorthHangerA")) return 1;
            // A key saved as false counts the same as a key that is missing.
            if (!ES3.Load<bool>("ItemUsePointModelWallNorthHangerA")) return 1;
            // 提出板が未クリアならヒント2
            if (!ES3.Load<System.Collections.Generic.Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.NineBlock]) return 2;
            // 赤時計が未クリアならヒント3
            if (!ES3.Load<System.Collections.Generic.Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.RedClock]) return 3;
            // シンボルが未クリアならヒント4
            if (!ES3.Load<System.Collections.Generic.Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.SymbolButtons]) return 4;
            // シンボルが未クリアならヒント4
            if (!ES3.Load<System.Collections.Generic.Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.SymbolButtons]) return 4;
            // 壊れかけの壁を壊してないならヒント5
            if (!ES3.KeyExists("ItemUsePointModelBrokenWall")) return 5;
            // Hint 5 covers two separate conditions: this wall and the board below.
            if (!ES3.Load<bool>("ItemUsePointModelBrokenWall")) return 5;
            // 壊してない板があるならヒント5
            if (!ES3.KeyExists("ItemUsePointModelNideBlockBrokenPoint")) return 5;
            if (!ES3.Load<bool>("ItemUsePointModelNideBlockBrokenPoint")) return 5;
            // 鹿の高さクリアしてない系のヒント
            if (!ES3.Load<System.Collections.Generic.Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.DeerHeight]) return 6;
            // Steps 6 to 12 each test one more puzzle's cleared flag, so the number names the
            // first uncleared puzzle in that run.
            if (!ES3.Load<System.Collections.Generic.Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.WoodBallStand]) return 7;
            if (!ES3.Load<System.Collections.Generic.Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.AllSwitchersB]) return 8;
            if (!ES3.Load<System.Collections.Generic.Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.PlayingCards]) return 9;
            // だーるまほーむ出してないヒント
            if (!ES3.Load<System.Collections.Generic.Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.JugemGame]) return 10;
            // ガチャクリアしてないヒント
            if (!ES3.Load<System.Collections.Generic.Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.VendingMachine]) return 11;
            // ヘクスボタンクリアしてないヒント
            if (!ES3.Load<System.Collections.Generic.Dictionary<PanelType, bool>>("PanelModel_ClearList")[PanelType.HexButtons]) return 12;
            // ガチャからジュースを引いてないヒント
            if (!ES3.KeyExists("ItemHoldPointModelWallWestJog")) return 13;
            // The key uses the same "ItemHoldPointModel" plus suffix form that ItemHoldPointModel
            // saves under. Any held item other than JugWithRedWater, including None, gives 13, and
            // only passing every check reaches 14.
            if (ES3.Load<Dorvimex.Game.Items.ItemType>("ItemHoldPointModelWallWestJog") != Dorvimex.Game.Items.ItemType.JugWithRedWater) return 13;
            // ジュース置いてないヒント
            return 14;
        }
    }
}
