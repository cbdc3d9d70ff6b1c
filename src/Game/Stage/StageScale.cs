/*
 * Scales the stage up on screens wider than a fixed aspect ratio, then shifts it up by half its
 * added height.
 */
using UnityEngine;

namespace Dorvimex.Game.Stage
{
    public class StageScale : MonoBehaviour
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
        
        private void Awake()
        {
            // The float cast avoids integer division. At or below the threshold the scale stays as
            // authored.
            if ((float)Screen.width / Screen.height <= 0.5622189f)
            {
                return;
            }
            
            ScaleUpStage();
        }

        private void ScaleUpStage()
        {
            Debug.Log("StageScale実行");
            // On a 1536x2048 screen the ratio is 0.75, which gives 0.75 / 750 * 1334 = 1.334. With
            // a sizeDelta.y of 1000, the y position rises by (1334 - 1000) / 2 = 167.
            float localScaleVal = (float)Screen.width / Screen.height / 750f * 1334f; 
            RectTransform.localScale = new Vector3(localScaleVal, localScaleVal, 1f);
            
            Vector3 pos = RectTransform.localPosition;
            var sizeDelta = RectTransform.sizeDelta;
            pos.y = pos.y + Mathf.RoundToInt((sizeDelta.y * localScaleVal - sizeDelta.y) / 2);
            RectTransform.localPosition = pos;
        }
    }
}
