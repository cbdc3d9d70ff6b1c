/*
 * Connects one vending-machine button, chosen by _index, to VendingMachineModel: clicks call
 * PushButton, and each replacement of that index's ButtonState redraws the BottleView. A reset
 * signal sets every bottle back to the blinking non-active look, and a model already cleared at
 * start shows the cleared look.
 */
using UnityEngine;
using UniRx;
using Dorvimex.Common.UI;
using Zenject;

namespace Dorvimex.Game.Panels.VendingMachine
{
    public class BottlePresenter : MonoBehaviour
    {
        [SerializeField] private int _index;
        
        [Inject] private readonly VendingMachineModel _vendingMachineModel;
        private BottleView _bottleView;

        private void Start()
        {
            _bottleView = GetComponent<BottleView>();

            // ObserveReplace only reports later changes, so the current state is drawn once here;
            // the model fills the list in Awake, before this Start runs.
            ChangeView(_vendingMachineModel.ButtonStateList[_index]);
            
            GetComponent<Trigger>().OnClick.Subscribe(_ =>
            {
               _vendingMachineModel.PushButton(_index);
            });
            
            _vendingMachineModel.ButtonStateList.ObserveReplace()
                .Where(x => x.Index == _index)
                .Subscribe(x=>
                {
                    ChangeView(x.NewValue);
                });
            
            _vendingMachineModel.OnReset
                .Subscribe(_ =>
                {
                    // Runs for every bottle, not just the pushed ones, so all blinks restart
                    // together from zero; the model then replaces the pushed ones with NonActive.
                    _bottleView.ChangeToNonActive();
                });
            
            if (_vendingMachineModel.IsCleared.Value)
            {
                _bottleView.ChangeToCleared(_index);
            }
        }

        private void ChangeView(ButtonState state)
        {
            switch (state)
            {
                case ButtonState.PowerOff:
                    _bottleView.ChangeToPowerOff();
                    break;
                case ButtonState.NonActive:
                    _bottleView.ChangeToNonActive();
                    break;
                case ButtonState.Active:
                    _bottleView.ChangeToActive();
                    break;
                case ButtonState.Cleared:
                    _bottleView.ChangeToCleared(_index);
                    break;
                default:
                    // Any state outside the four handled throws.
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}
