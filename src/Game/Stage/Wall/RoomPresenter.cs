/*
 * Rebuilds the walls whenever CurrentRoomType changes, passing that room's wall prefabs from
 * WallPrefabTable and the current wall to RoomView. The subscription receives the current room at
 * once, so the first build happens at Start.
 */
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage.Wall
{
    public class RoomPresenter : MonoBehaviour
    {
        [SerializeField] private WallPrefabTable _wallPrefabTable;
        
        [Inject] private readonly PlayerViewpointModel _playerViewpointModel;

        private RoomView _roomView;
        
        private void Start()
        {
            _roomView = GetComponent<RoomView>();

            _playerViewpointModel.CurrentRoomType.DistinctUntilChanged().Subscribe(x =>
            {
                _roomView.ChangeRoom(_wallPrefabTable.RoomGameObjectList[x].WallList,
                    _playerViewpointModel.CurrentWallType.Value);
            });
        }
    }
}
