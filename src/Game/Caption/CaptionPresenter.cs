using Dorvimex.Common.Texts;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Caption
{
    /// <summary>
    /// Shows each caption's text in the current language; captions missing from the table show
    /// nothing.
    /// </summary>
    public class CaptionPresenter : MonoBehaviour
    {
        [Inject] private readonly CaptionModel _captionModel;
        [SerializeField] private CaptionTable _captionTable;

        private void Start()
        {
            var captionView = GetComponent<CaptionView>();

            _captionModel.OnShowCaption.Subscribe(x =>
            {
                if (_captionTable.captionList.TryGetValue(x, out var textUnit))
                {
                    captionView.Show(TextTranslator.GetText(textUnit));
                }
            }).AddTo(gameObject);
        }
    }
}
