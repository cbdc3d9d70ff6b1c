/*
 * Activates or inactivates every IActivateView on this object from a bool stored under a
 * configured ES3 key. It applies the state once at Start without animation. It then re-reads the
 * key with animation each time SaveFlagModel.OnCheck fires.
 */
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage
{
    /// <summary>
    /// フラグを立てたらアクティベートするクラス
    /// </summary>
    public class ActivatableFlagBoolPresenter : MonoBehaviour
    {
        [Inject] private readonly SaveFlagModel _saveFlagModel;

        [SerializeField] private string _saveDataKey;

        private IActivateView[] _activateViewList;

        private void Start()
        {
            // The views are collected once, so IActivateView components added later are never
            // driven.
            _activateViewList = GetComponents<IActivateView>();

            CheckSaveData(false);

            // AddTo ends the subscription when this GameObject is destroyed.
            _saveFlagModel.OnCheck.Subscribe(_ =>
            {
                CheckSaveData(true);
            }).AddTo(gameObject);
        }

        private void CheckSaveData(bool isAnimation)
        {
            // A missing key is treated as false, and the views are inactivated.
            if (!ES3.KeyExists(_saveDataKey))
            {
                foreach (var activateView in _activateViewList)
                {
                    activateView.Inactivate(isAnimation);
                }

                return;
            }

            if (!ES3.Load<bool>(_saveDataKey))
            {
                foreach (var activateView in _activateViewList)
                {
                    activateView.Inactivate(isAnimation);
                }

                return;
            }

            foreach (var activateView in _activateViewList)
            {
                activateView.Activate(isAnimation);
            }
        }
    }
}
