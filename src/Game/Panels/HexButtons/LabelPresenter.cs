/*
 * Shows the open label for the hex-button panel, either at Start when the model is already cleared
 * or when the model later becomes cleared. The model must sit on the same GameObject.
 */
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.HexButtons
{
    public class LabelPresenter : MonoBehaviour
    {
        [SerializeField] private LabelView _labelView;

        private HexButtonsModel _hexButtonsModel;

        private void Start()
        {
            _hexButtonsModel = GetComponent<HexButtonsModel>();

            InitView();

            _hexButtonsModel.IsCleared
                .DistinctUntilChanged()
                .Skip(1)
                .Where(x => x == true)
                .Subscribe(_ => Clear());
        }

        private void InitView()
        {
            if (_hexButtonsModel.IsCleared.Value)
            {
                _labelView.ShowOpenLabel();
            }
        }

        private void Clear()
        {
            _labelView.ShowOpenLabel();
        }
    }
}
