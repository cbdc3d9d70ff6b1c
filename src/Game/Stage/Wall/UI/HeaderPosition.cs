/*
 * In Awake, shifts this RectTransform along +Y when the screen's width-to-height ratio exceeds
 * 0.57, by an amount that grows with that ratio.
 */
using UnityEngine;

namespace Dorvimex.Game.Stage.Wall.UI
{
    public class HeaderPosition : MonoBehaviour
    {
        RectTransform _rectTransform;
        RectTransform RectTransform
        {
            get
            {
                if (_rectTransform == null)
                {
                    _rectTransform = GetComponent<RectTransform> ();
                }

                return _rectTransform;
            }
        }
        //横の長さ/縦の長さ
        const float AppleiPadPro12_9Rate = 0.57f;
        const float DefaultRate = 0.45f;

        double rate;

        void Awake()
        {
            // The cast to double keeps the int division from truncating to 0.
            rate = (double) Screen.width / Screen.height;

            if(rate > AppleiPadPro12_9Rate)
            {
                ScaleUpStage ();
            }
        }

        void ScaleUpStage()
        {
            Debug.Log ("HeaderPosition");

            //値は見た目がベストで合うところ探り
            var downHeaderHeight = (int)System.Math.Round ((rate - DefaultRate) * 400);
            
            // A 1080x1920 screen gives rate 0.5625, which is below 0.57, so nothing moves. At rate
            // 0.75 the shift is round((0.75 - 0.45) * 400) = 120 units.
            RectTransform.Translate (new Vector3 (0, downHeaderHeight, 0));
        }
    }
}
