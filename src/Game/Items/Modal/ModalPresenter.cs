using System.Linq;
using Dorvimex.Common.Audio;
using Dorvimex.Common.Texts;
using Dorvimex.Common.UI;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Items.Modal
{
    /// <summary>
    /// Shows the showed (inspected) item in the modal, turns it over, and applies a recipe of
    /// RecipeTable when the used item is tapped onto it.
    /// </summary>
    [RequireComponent(typeof(ModalModel), typeof(ModalView))]
    public class ModalPresenter : MonoBehaviour
    {
        [Inject] private readonly InventoryModel _inventoryModel;
        [Inject] private readonly ItemTable _itemTable;
        [Inject] private readonly AudioManager _audioManager;

        [SerializeField] private RecipeTable _recipeTable;
        [SerializeField] private Trigger _reverseTrigger;
        [SerializeField] private Trigger _itemTrigger;

        private ModalModel _modalModel;
        private ModalView _modalView;

        private void Start()
        {
            _modalModel = GetComponent<ModalModel>();
            _modalView = GetComponent<ModalView>();

            // Closing or a new item always turns the modal to its front side.
            _inventoryModel.ShowedItem.DistinctUntilChanged().Subscribe(x =>
            {
                _modalModel.ResetBack();
                if (x == ItemType.None)
                {
                    _modalView.Hide();
                    return;
                }

                var meta = _itemTable.itemMetaList[x];
                _modalView.Show(meta.modalImageFront, TextTranslator.GetText(meta.descriptionUnit));
            }).AddTo(gameObject);

            _modalModel.IsBack.Skip(1).Where(_ => _inventoryModel.ShowedItem.Value != ItemType.None).Subscribe(x =>
            {
                var meta = _itemTable.itemMetaList[_inventoryModel.ShowedItem.Value];
                _modalView.ChangeImage(x ? meta.modalImageBack : meta.modalImageFront);
            }).AddTo(gameObject);

            _reverseTrigger.OnClick.Subscribe(_ => _modalModel.Reverse()).AddTo(gameObject);
            _itemTrigger.OnClick.Subscribe(_ => ApplyRecipe()).AddTo(gameObject);
        }

        /// <summary>
        /// The showed item becomes the recipe's output; without a matching recipe nothing changes.
        /// </summary>
        private void ApplyRecipe()
        {
            var usedItem = _inventoryModel.UsedItem.Value;
            var showedItem = _inventoryModel.ShowedItem.Value;
            var isBack = _modalModel.IsBack.Value;
            var recipe = _recipeTable._list.FirstOrDefault(x => x.UsedItem == usedItem && x.ShowedItem == showedItem
                && (isBack ? x.CanOutputFromBack : x.CanOutputFromFront));
            if (recipe == null) return;

            _audioManager.PlaySoundEffect(recipe.SoundEffect);
            if (recipe.isConsumedItem)
            {
                _inventoryModel.RemoveItem(usedItem);
            }
            _inventoryModel.RemoveItem(showedItem);
            _inventoryModel.AddItem(recipe.OutputItem);
        }
    }
}
