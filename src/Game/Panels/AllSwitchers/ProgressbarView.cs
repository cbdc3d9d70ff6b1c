/*
 * Sets the bar's right edge from a progress count.
 */
using UnityEngine;
using Zenject;
using DG.Tweening;

namespace Dorvimex.Game.Panels.AllSwitchers
{
    public class ProgressbarView : MonoBehaviour
    {
        private RectTransform _rectTransform;

        private RectTransform RectTransform
        {
            get
            {
                if (_rectTransform == null)
                {
                    _rectTransform = GetComponent<RectTransform>();
                }
                return _rectTransform;
            }
        }

        public void ChangeProgress(int progress)
        {
            // offsetMax.x moves the right edge relative to its anchor by 5 per step: progress 0
            // gives -44, 4 gives -24, and the top edge stays at 0.
            RectTransform.offsetMax = new Vector2(progress * 5 - 44, 0);
        }
    }
}
