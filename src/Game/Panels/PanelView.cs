/*
 * Fades a panel's CanvasGroup in when opened and out when closed, destroying the object once the
 * fade-out ends.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Game.Panels
{
    [RequireComponent(typeof(CanvasGroup))]
    public class PanelView : MonoBehaviour
    {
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

        public void OpenPanel()
        {
            // Starts from transparent so the 0.2 s fade always begins at zero, while raycasts are
            // blocked at once.
            CanvasGroup.alpha = 0;
            CanvasGroup.blocksRaycasts = true;
            CanvasGroup.DOFade(1, 0.2f);
        }

        public void ClosePanel()
        {
            // Input stops reaching the panel during its 0.3 s fade-out.
            CanvasGroup.blocksRaycasts = false;
            CanvasGroup.DOFade(0, 0.3f)
                .OnComplete(() => Destroy(gameObject));
        }
    }
}
