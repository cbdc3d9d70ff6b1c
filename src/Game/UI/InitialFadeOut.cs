/*
 * Covers the scene with a CanvasGroup that starts fully opaque and fades out. The cover blocks
 * input until the fade finishes, which is 1.2 s after Start: a 0.2 s delay plus a 1 s fade.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Game.UI
{
    /// <summary>
    /// 最初のフェードインを担当するクラス
    /// </summary>
    public class InitialFadeOut : MonoBehaviour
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
            // Set in Awake so the cover is already opaque when the first frame is drawn.
            CanvasGroup.alpha = 1;
        }

        private void Start()
        {
            CanvasGroup.DOFade(0, 1f).SetDelay(0.2f).OnComplete(() =>
            {
                // Raycasts stay blocked until the fade ends, so clicks only reach the scene once
                // the cover is transparent.
                CanvasGroup.blocksRaycasts = false;
            });
        }
    }
}
