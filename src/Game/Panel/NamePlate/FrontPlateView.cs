/*
 * Fades the front name plate in or out over 0.2 seconds through the CanvasGroup on the same
 * GameObject, which is looked up on first use. NamePlatePresenter calls Show and Hide when the
 * model's front flag changes.
 */
using UnityEngine;
using DG.Tweening;

namespace Dorvimex.Game.Panel.NamePlate
{
    /// <summary>
    /// 表側の名札のview
    /// </summary>
    public class FrontPlateView : MonoBehaviour
    {
        CanvasGroup _canvasGroup;
        CanvasGroup CanvasGroup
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
        
        public void Show()
        {
            CanvasGroup.DOFade(1, 0.2f);
        }
        
        public void Hide()
        {
            CanvasGroup.DOFade(0, 0.2f);
        }
    }
}
