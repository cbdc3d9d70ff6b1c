/*
 * Holds whether a door is closed as a reactive flag that starts closed. Awake restores it from ES3
 * under a key made of "DoorModel" plus the serialized suffix, and each open or close writes the
 * new value back under the same key.
 */
using UniRx;
using UnityEngine;

namespace Aldatia.Cafeteria
{
    /// <summary>ドアモデル</summary>
    public class DoorModel : MonoBehaviour
    {

        /// <summary>ドアが閉まっているかどうかのプロパティ</summary>
        public IReadOnlyReactiveProperty<bool> IsClose => _isClose;
        /// <summary>ドアが閉まっているかどうか</summary>
        private readonly ReactiveProperty<bool> _isClose = new ReactiveProperty<bool>(true);
        /// <summary>
        /// Keeps the save keys of separate doors apart; doors sharing a suffix read and write one
        /// stored value.
        /// </summary>
        [SerializeField]
        private string _saveSuffix;


        private void Awake()
        {
            // 保存済みの場合は保存した値を読み込む
            if (ES3.KeyExists($"DoorModel{_saveSuffix}"))
            {
                _isClose.Value = ES3.Load<bool>($"DoorModel{_saveSuffix}");
            }
        }
        /// <summary>ドアを開く</summary>
        public void OpenDoor()
        {
            _isClose.Value = false;
            // Saved after assignment, so subscribers react before the value is persisted.
            ES3.Save($"DoorModel{_saveSuffix}", _isClose.Value);
        }

        /// <summary>ドアを閉じる</summary>
        public void CloseDoor()
        {
            _isClose.Value = true;
            ES3.Save($"DoorModel{_saveSuffix}", _isClose.Value);
        }
    }
}
