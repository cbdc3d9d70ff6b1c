/*
 * Places and turns a player marker on the menu map from PlayerViewpointModel. The room picks a
 * horizontal offset of -20.5 or 20.5 local units, and the wall picks a Z rotation in 90 degree
 * steps. The values are read once in Awake, so the marker shows the viewpoint at the moment this
 * object wakes.
 */
using System;
using Dorvimex.Game.Stage.Wall;
using UnityEngine;
using Zenject;

namespace Dorvimex.Dialog.Menu
{
    public class PlayerCheck : MonoBehaviour
    {
        [Inject]
        private readonly PlayerViewpointModel _playerViewpointModel = default;

        private RectTransform _rectTransform;

        private RectTransform RectTransform
        {
            get
            {
                if (_rectTransform == null)
                {
                    _rectTransform = GetComponent<RectTransform>();
                }

                return _rectTransform;
            }
        }

        private void Awake()
        {
            var roomType = _playerViewpointModel.CurrentRoomType.Value;

            switch (roomType)
            {
                case RoomType.RoomA:
                    RectTransform.localPosition = new Vector3(-20.5f, 0, 0);
                    break;
                case RoomType.RoomB:
                    RectTransform.localPosition = new Vector3(20.5f, 0, 0);
                    break;
                // Any room other than RoomA or RoomB throws before the rotation is set.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            var wallType = _playerViewpointModel.CurrentWallType.Value;

            switch (wallType)
            {
                case WallType.North:
                    RectTransform.localRotation = Quaternion.Euler(0, 0, 0);
                    break;
                // A positive Z angle turns counterclockwise, so East uses 270 (a quarter turn
                // clockwise from North) and West uses 90.
                case WallType.East:
                    RectTransform.localRotation = Quaternion.Euler(0, 0, 270);
                    break;
                case WallType.South:
                    RectTransform.localRotation = Quaternion.Euler(0, 0, 180);
                    break;
                case WallType.West:
                    RectTransform.localRotation = Quaternion.Euler(0, 0, 90);
                    break;
                // Any wall outside the four cases throws, leaving the position already applied.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
