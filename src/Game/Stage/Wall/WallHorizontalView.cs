/*
 * Slides one wall horizontally with DOTween. Show brings it from one side to x = 0 and Hide moves
 * it off to the other side. Each call first completes the running sequence, so the new slide
 * starts where the last one ends.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Game.Stage.Wall
{
    public class WallHorizontalView : MonoBehaviour
    {
        private readonly float _duration = 0.3f;

        private Sequence _sequence;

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
        
        public void Show(WallType myWall, WallType oldWall)
        {
            var direction = GetHorizontalDirectionTurnOn(myWall, oldWall);
            
            _sequence.Complete();
            
            _sequence = DOTween.Sequence();
            _sequence.OnStart(() =>
                {
                    // The start position is set in OnStart: direction 1 starts at x =
                    // WallUnitWidth and -1 at x = -WallUnitWidth.
                    RectTransform.localPosition = new Vector3(Config.WallUnitWidth * (int)direction, 0, 0);
                })
                .Append(RectTransform.DOLocalMoveX(0, _duration).SetEase(Ease.OutCubic));
            _sequence.Play();
        }

        public void Hide(WallType newWall, WallType myWall)
        {
            var direction = GetHorizontalDirectionTurnOn(newWall, myWall);
            
            _sequence.Complete();
            
            _sequence = DOTween.Sequence();
            // This uses the opposite sign from Show, so the leaving wall and the arriving wall
            // travel the same way.
            _sequence.Append(RectTransform.DOLocalMoveX(-Config.WallUnitWidth * (int)direction, _duration).SetEase(Ease.OutCubic));
            _sequence.Play();
        }

        private static HorizontalDirection GetHorizontalDirectionTurnOn(WallType newWall, WallType oldWall)
        {
            var direction = (int) newWall - (int) oldWall;

            // A difference larger than 1 in magnitude is flipped to one step: 3 becomes -1 and -3
            // becomes 1. The values -1, 0 and 1 pass through.
            if (Mathf.Abs(direction) > 1)
            {
                direction = Math.Sign(direction * -1);
            }
            
            return (HorizontalDirection) direction;
        }

        public void CancelAnimation()
        {
            _sequence.Complete();
        }
    }
}
