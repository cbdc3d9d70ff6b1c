/*
 * Tweens the wall container's scale and position over 0.3 seconds. Zooming in scales to
 * Config.ZoomInScale and moves the viewpoint toward the centre. Zooming out returns to
 * Config.NormalScale at the origin.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Game.Stage.Wall
{
    public class WallZoomView : MonoBehaviour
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
        
        public void ZoomInAnimation(RectTransform viewpointTransform)
        {
            RectTransform.DOScale(new Vector3(Config.ZoomInScale, Config.ZoomInScale, 1), 0.3f).SetEase(Ease.OutCubic);
            RectTransform.DOLocalMove(GetTargetPosition(viewpointTransform), 0.3f).SetEase(Ease.OutCubic);
        }

        private static Vector3 GetTargetPosition(Transform viewpointTransform)
        {
            // Negating the viewpoint's local position and multiplying by the scale moves that
            // point to the centre. Each axis is then clamped to ±47 or ±36 times the scale. With
            // scale s and a viewpoint at x = -100, x becomes 100s and is clamped to 47s.
            var position = -viewpointTransform.localPosition * Config.ZoomInScale;
            const int maxX = 47;
            const int maxY = 36;
            position.x = position.x > maxX * Config.ZoomInScale ? maxX * Config.ZoomInScale : position.x;
            position.x = position.x < -maxX * Config.ZoomInScale ? -maxX * Config.ZoomInScale : position.x;
            position.y = position.y > maxY * Config.ZoomInScale ? maxY * Config.ZoomInScale : position.y;
            position.y = position.y < -maxY * Config.ZoomInScale ? -maxY * Config.ZoomInScale : position.y;
            return position;
        }
        
        public void ZoomOutAnimation()
        {
            RectTransform.DOScale(new Vector3(Config.NormalScale, Config.NormalScale, 1), 0.3f).SetEase(Ease.OutCubic);
            RectTransform.DOLocalMove(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.OutCubic);
        }
    }
}
