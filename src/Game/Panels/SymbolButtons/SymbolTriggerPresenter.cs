/*
 * Turns a click on this symbol button into a PushSymbol call with its serialized symbol type. It
 * flashes the button by setting its CanvasGroup alpha to 1, then fading it to 0 over 0.1 s after a
 * 0.1 s delay.
 */
using Dorvimex.Common.UI;
using Dorvimex.Game.Panels.Interface;
using UniRx;
using UnityEngine;
using DG.Tweening;

namespace Dorvimex.Game.Panels.SymbolButtons
{
    public class SymbolTriggerPresenter : MonoBehaviour
    {
        [SerializeField] private SymbolType _symbolType;
        [SerializeField] private SymbolButtonsModel _symbolButtonsModel;

        private CanvasGroup _canvasGroup;
        private CanvasGroup CanvasGroup
        {
            get
            {
                if (_canvasGroup == null)
                {
                    _canvasGroup = GetComponent<CanvasGroup>();
                }

                return _canvasGroup;
            }
        }

        private void Start()
        {
            GetComponent<Trigger>().OnClick.Subscribe(_ =>
            { 
                _symbolButtonsModel.PushSymbol(_symbolType);

                CanvasGroup.alpha = 1;

                CanvasGroup.DOFade(0, 0.1f).SetDelay(0.1f);
            });
        }
    }
}
