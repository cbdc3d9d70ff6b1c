/*
 * Wires a door's model, view and click trigger, which must all sit on the same GameObject. Each
 * click toggles the model, and later changes of the closed flag animate the view with sound. The
 * starting state is drawn once, silently, at the end of Start.
 */
using Dorvimex.Game.Stage;
using UniRx;
using UnityEngine;

namespace Aldatia.Cafeteria
{
    /// <summary>
    /// DoorModelの値をもとに扉の描画を行うPresenter
    /// </summary>
    public class DoorPresenter : MonoBehaviour
    {
        private DoorView _doorView;
        private DoorModel _doorModel;
        private StageTrigger _stageTrigger;

        private void Start()
        {
            _doorView = GetComponent<DoorView>();
            _doorModel = GetComponent<DoorModel>();
            // Viewのイベントを受けてModelのメソッドを呼ぶ
            GetComponent<StageTrigger>().OnClick.Subscribe(_ =>
            {
                // Toggle: a closed door opens and an open door closes, each saving the new state.
                if (_doorModel.IsClose.Value) _doorModel.OpenDoor();
                else _doorModel.CloseDoor();
            });

            // Modelの値にリアクティブに反応してViewを変更
            _doorModel.IsClose.DistinctUntilChanged().Skip(1).Subscribe(x =>
            {
                // Skip(1) drops the value replayed on subscription, so only real changes reach
                // here and play a sound.
                if (!x) _doorView.OpenDoor();
                else _doorView.CloseDoor();
            });


            // シーンの最初の一回だけ初期値でドアを作る
            if (!_doorModel.IsClose.Value) _doorView.OpenDoor(false);
            else _doorView.CloseDoor(false);
        }
    }
}
