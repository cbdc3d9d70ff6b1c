/*
 * Fades a confirmation panel in or out over 0.3 seconds, starting transparent from Awake. Input is
 * switched on or off at once, not after the fade.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Title.CheckDelSaveData
{
    public class CheckDelSaveDataView : MonoBehaviour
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

        private void Awake()
        {
            CanvasGroup.alpha = 0;
        }

        public void Show()
        {
            // The fade-in starts 0.4 seconds late while raycasts and interaction are enabled
            // immediately, so the still-invisible panel already takes clicks during the delay.
            CanvasGroup.DOFade(1.0f, 0.3f).SetDelay(0.4f);
            CanvasGroup.blocksRaycasts = true;
            CanvasGroup.interactable = true;
        }

        public void Hide()
        {
            CanvasGroup.DOFade(0.0f, 0.3f);
            CanvasGroup.blocksRaycasts = false;
            CanvasGroup.interactable = false;
        }
    }
}
