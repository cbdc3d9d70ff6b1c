using System;
using Dorvimex.Game.Stage.Wall;

namespace Dorvimex.Game.Installers
{
    /// <summary>
    /// Where a new game starts; a saved viewpoint overrides it.
    /// </summary>
    [Serializable]
    public class InitialRoomSettings
    {
        public RoomType InitialRoomType;
        public WallType InitialWallType;
    }
}
