/*
 * Positions a tile on a 3×3 grid in local UI coordinates, either at once with its sprite during
 * setup or by a 0.2 s tween with a sound effect when it moves.
 */
using Dorvimex.Common.Audio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Dorvimex.Game.Panels.NineBlock
{
    public class BlockView : MonoBehaviour
    {
        [SerializeField] private SoundEffect _soundEffect = SoundEffect.Pi;
        [Inject] private AudioManager _audioManager;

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

        public void Init(Sprite sprite, int targetSpaceIndex)
        {
            GetComponent<Image>().sprite = sprite;
            // Index maps to column index%3 and row index/3, then x = column*45-45 and y =
            // row*-20+18. So index 0 gives (-45,18), index 4 gives (0,-2), and index 11 gives
            // (45,-42), below the grid.
            var targetPos = new Vector2Int(targetSpaceIndex % 3, targetSpaceIndex / 3);
            RectTransform.localPosition = new Vector3(targetPos.x * 45 - 45, targetPos.y * -20 + 18, 0);
        }

        /// <summary>
        /// 移動アニメーション再生
        /// </summary>
        public void Move(int targetSpaceIndex)
        {
            _audioManager.PlaySoundEffect(_soundEffect);

            var targetPos = new Vector2Int(targetSpaceIndex % 3, targetSpaceIndex / 3);
            // Uses the same index-to-position formula as Init, so a tween ends exactly where Init
            // would have placed that index.
            RectTransform.DOLocalMove(new Vector2(targetPos.x * 45 - 45, targetPos.y * -20 + 18), 0.2f);
        }
    }
}
