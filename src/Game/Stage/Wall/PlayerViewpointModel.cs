/*
 * Holds the player's view state: the zoom flag with the RectTransform zoomed into, the current
 * room and the wall being faced. The constructor restores room and wall from ES3 and falls back to
 * InitialRoomSettings. MoveRoom and TurnOn save them on each change, while zoom state is not
 * saved. Presenters subscribe to these properties to swap rooms, slide walls and zoom.
 */
using System;
using Dorvimex.Game.Installers;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage.Wall
{
    public class PlayerViewpointModel
    {
        public IReadOnlyReactiveProperty<bool> IsZoomIn => _isZoomIn;
        private readonly ReactiveProperty<bool> _isZoomIn = new ReactiveProperty<bool>(false);

        public ReactiveProperty<RoomType> CurrentRoomType { get; } = new ReactiveProperty<RoomType>(RoomType.RoomA);
        public ReactiveProperty<WallType> CurrentWallType { get; } = new ReactiveProperty<WallType>(WallType.North);

        public RectTransform ViewpointTransform { get; private set; }

        private InitialRoomSettings _initialRoomSettings;
        
        public PlayerViewpointModel(InitialRoomSettings initialRoomSettings)
        {
            _initialRoomSettings = initialRoomSettings;
            CurrentRoomType.Value = ES3.KeyExists("PlayerViewpointModelRoomType") ? ES3.Load<RoomType>("PlayerViewpointModelRoomType") : _initialRoomSettings.InitialRoomType;
            CurrentWallType.Value = ES3.KeyExists("PlayerViewpointModelWallType") ? ES3.Load<WallType>("PlayerViewpointModelWallType") : _initialRoomSettings.InitialWallType;
        }
        
        public void ZoomIn(RectTransform viewpointTransform)
        {
            // ViewpointTransform is set before the flag, so a subscriber reacting to true already
            // reads the new target.
            ViewpointTransform = viewpointTransform;
            _isZoomIn.Value = true;
        }
        
        public void ZoomOut()
        {
            _isZoomIn.Value = false;
        }

        public void TurnOn(HorizontalDirection direction)
        {
            CurrentWallType.Value = GetDirectionTurn(direction);
            ES3.Save("PlayerViewpointModelWallType", CurrentWallType.Value);
        }

        private WallType GetDirectionTurn(HorizontalDirection direction)
        {
            // Adds the direction's value to the current wall's value and uses the sum if it is a
            // defined WallType. Otherwise the turn wraps: Left gives West and any other direction
            // gives North.
            if (Enum.IsDefined(typeof(WallType), (int)CurrentWallType.Value + (int)direction))
            {
                return (WallType)((int)CurrentWallType.Value + (int)direction);
            }
            
            return direction == HorizontalDirection.Left ? WallType.West : WallType.North;
        }

        public void MoveRoom(RoomType targetRoomType)
        {
            CurrentRoomType.Value = targetRoomType;
            ES3.Save("PlayerViewpointModelRoomType", CurrentRoomType.Value);
        }
    }
}
