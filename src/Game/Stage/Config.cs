using UnityEngine;

namespace Dorvimex.Game.Stage
{
    /// <summary>
    /// // 壁周りのコンフィグクラス作ってたので、ステージ全般のコンフィグに成長させていってる
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// 普通表示のスケール
        /// </summary>
        public static readonly int NormalScale = 4;
        
        /// <summary>
        /// ズームイン時のスケール
        /// </summary>
        public static readonly int ZoomInScale = 8;

        /// <summary>
        /// Sprite上での壁の長辺のピクセルサイズ
        /// </summary>
        public static readonly int WallUnitWidth = 188;
    }
}
