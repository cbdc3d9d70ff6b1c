/*
 * Ties one deer-height button to the shared model. A click sends this button's index to the model,
 * and each height replaced at that index in the model's list drives an animated move of the view.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Panels.DeerHeight
{
    public class DeerButtonPresenter : MonoBehaviour
    {
        [Inject] private readonly DeerHeightModel _deerHeightModel = default;
        [SerializeField] private int _buttonIndex = default;
        [SerializeField] private List<int> collectIndexList = default;

        private DeerButtonView _deerButtonView;

        private void Start()
        {
            _deerButtonView = GetComponent<DeerButtonView>();

            InitView();
            
            GetComponent<Common.UI.Trigger>().OnClick
                .Subscribe(_ => { _deerHeightModel.OnClick(_buttonIndex); });

            _deerHeightModel.ButtonHeightList
                .ObserveReplace()
                .Where(x => x.Index == _buttonIndex)
                .Subscribe(x => { _deerButtonView.MoveAnimationButton(x.NewValue); });
        }

        private void InitView()
        {
            // When the panel is already cleared, the height comes from collectIndexList at this
            // button's index rather than from the model, and the button is placed with no
            // animation or sound.
            if (_deerHeightModel.IsCleared.Value)
            {
                _deerButtonView.MoveButton(collectIndexList[_buttonIndex]);
            }
        }
    }
}
