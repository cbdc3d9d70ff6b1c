/*
 * Shows or hides a Jugem token at once by setting its CanvasGroup alpha to 1 or 0, with no fade.
 * The CanvasGroup is fetched once and cached.
 */
using UnityEngine;

namespace Dorvimex.Game.Panels.JugemGame
{
    public class JugemView : MonoBehaviour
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

        public void Show()
        {
            CanvasGroup.alpha = 1;
        }

        public void Hide()
        {
            CanvasGroup.alpha = 0;
        }
    }
}
