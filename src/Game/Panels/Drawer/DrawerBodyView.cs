/*
 * On Start, snaps the drawer body to local position (0, 81, 0) and eases it down to Y 0 over 0.8 s
 * with an OutQuart curve, so it slides in once each time the object starts.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Game.Panels.Drawer
{
    public class DrawerBodyView : MonoBehaviour
    {
        private readonly Vector3 _initPosition = new Vector3(0, 81, 0);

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

        private void Start()
        {
            RectTransform.localPosition = _initPosition;
            RectTransform.DOLocalMoveY(0, 0.8f).SetEase(Ease.OutQuart);
        }
    }
}
