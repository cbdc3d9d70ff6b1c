/*
 * When the StageTrigger on this object is clicked, moves the player to the serialized target room.
 * PlayerViewpointModel.MoveRoom stores and saves the room, and RoomPresenter rebuilds the walls
 * from that change.
 */
using Dorvimex.Game.Stage.Wall;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage
{
    [RequireComponent(typeof(StageTrigger))]
    public class RoomMovePresenter : MonoBehaviour
    {
        [SerializeField]
        private RoomType _targetRoomType;

        [Inject]
        private readonly PlayerViewpointModel _playerViewpointModel;
        
        private void Start()
        {
            GetComponent<StageTrigger>().OnClick.Subscribe(_ =>
            {
                MoveRoom();
            }).AddTo(gameObject);
        }

        private void MoveRoom()
        {
            _playerViewpointModel.MoveRoom(_targetRoomType);
        }
    }
}
