/*
 * Draws one inventory node and animates it with DOTween. Init looks up the Frame, Cursor and
 * ItemImage children by name, sets the item sprite from ItemTable and plays the entry animation.
 * StartUsing and StopUsing swap the frame sprite, and StartShowing and StopShowing raise or lower
 * the frame and fade the cursor. Destroy animates the node away before removing its GameObject.
 * Every method except Init depends on references that Init stores.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using UniRx;
using DG.Tweening;

namespace Dorvimex.Game.Items
{
    public class NodeView : MonoBehaviour
    {
        [Inject]
        readonly ItemTable _itemTable;

        [Inject]
        readonly ItemFrameSpriteData _itemFrameSpriteData;

        /// <summary>
        /// Full node size the entry animation grows to; only the width is animated, and the height
        /// stays 68.
        /// </summary>
        readonly int _width = 66;
        readonly int _height = 68;

        private GameObject _frameGameObject;

        private Image _frameImage;
        private RectTransform _frameRectTransform;
        private CanvasGroup _cursorCanvasGroup;

        private RectTransform _rectTransform;
        /// <summary>
        /// Fetched on first use and cached after that.
        /// </summary>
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


        public void Init(ItemType item)
        {
            // Child names are fixed: if Frame, Cursor or ItemImage is renamed in the prefab, Find
            // returns null and this line throws.
            _frameGameObject = transform.Find("Frame").gameObject;
            _frameRectTransform = _frameGameObject.GetComponent<RectTransform>();
            _frameImage = _frameGameObject.GetComponent<Image>();
            _cursorCanvasGroup = _frameGameObject.transform.Find("Cursor").gameObject.GetComponent<CanvasGroup>();
            SetItemImage(item);

            EntryAnimation();
        }

        private void SetItemImage(ItemType item)
        {
            _frameGameObject.transform.Find("ItemImage").gameObject.GetComponent<Image>().sprite = _itemTable.itemMetaList[item].listImage;
        }

        private void EntryAnimation()
        {
            // The node starts invisible and zero width. It then fades in over 0.3 s while its
            // width grows from 0 to 66 over 0.5 s; OutBack briefly overshoots 66 before settling.
            CanvasGroup.alpha = 0;
            RectTransform.sizeDelta = new Vector2(0, _height);
            
            CanvasGroup
                .DOFade(1, 0.3f);

            RectTransform
                .DOSizeDelta(new Vector2(_width, _height), 0.5f)
                .SetEase(Ease.OutBack);
            
        }

        public void Destroy()
        {
            CanvasGroup
                .DOFade(0, 0.3f);

            // SetRelative makes the frame drop 8 units from its current local y rather than move
            // to y = -8.
            _frameRectTransform
                .DOLocalMoveY(-8, 0.3f)
                .SetRelative();

            RectTransform
                .DOSizeDelta(new Vector2(0, _height), 0.5f)
                .SetEase(Ease.OutBack)
                .OnComplete(() => { Destroy(gameObject); });
        }
        
        public void StartUsing()
        {
            _frameImage.sprite = _itemFrameSpriteData.itemFrameUsed;
        }
        public void StopUsing()
        {
            _frameImage.sprite = _itemFrameSpriteData.itemFrameNormal;
        }
        public void StartShowing()
        {
            // A shown node's frame rises to local y 12 and its cursor fades in; StopShowing
            // returns both to 0 and transparent.
            _frameRectTransform
                .DOLocalMoveY(12, 0.3f)
                .SetEase(Ease.OutBack);

            _cursorCanvasGroup
                .DOFade(1, 0.3f);
        }
        public void StopShowing()
        {
            _frameRectTransform
                .DOLocalMoveY(0, 0.3f)
                .SetEase(Ease.OutBack);

            _cursorCanvasGroup
                .DOFade(0, 0.3f);
        }
    }

}
