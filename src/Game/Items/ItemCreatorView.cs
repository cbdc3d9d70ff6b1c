/*
 * Spawns one inventory node prefab under the content object for an item, then scrolls the list to
 * its right end.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Dorvimex.Game.Items
{
    public class ItemCreatorView : MonoBehaviour
    {
        [SerializeField] ScrollRect _scrollRect;
        [SerializeField] GameObject _content;
        [SerializeField] GameObject _inventoryNodePrefab;

        [Inject] readonly DiContainer _container;

        public void AddItem(ItemType item)
        {
            var newNode = Instantiate(_inventoryNodePrefab, _content.transform, false);
            // Instantiate alone leaves [Inject] fields empty; this fills them in components such
            // as NodePresenter and NodeView on the new node.
            _container.InjectGameObject(newNode);
            newNode.GetComponent<NodeModel>().SetItem(item);

            // A normalized position of 1 is the right edge, reached in 0.5 seconds.
            _scrollRect
                .DOHorizontalNormalizedPos(1, 0.5f)
                .SetEase(Ease.OutCirc);
        }
    }
}
