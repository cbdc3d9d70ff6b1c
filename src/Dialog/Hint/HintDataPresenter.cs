/*
 * Fills the hint text, answer text and answer image from the HintTable entry indexed by
 * HintModel's current hint number, and refreshes them whenever that number changes.
 */
using Dorvimex.Common.Texts;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Dorvimex.Dialog.Hint
{
    public class HintDataPresenter : MonoBehaviour
    {
        [Inject]
        private readonly HintModel _hintModel = default;

        [SerializeField]
        private HintTable _hintTable = default;

        [SerializeField]
        private Text _hintText = default;

        [SerializeField]
        private Text _answerText = default;

        [SerializeField]
        private Image _answerImage = default;

        private void Start()
        {
            // With no Skip, the value replayed on subscribe fills the fields at Start; the number
            // is used directly as a list index, so it must lie within hintDataList.
            _hintModel.CurrentHintNumber
                .DistinctUntilChanged()
                .Subscribe(x =>
                {
                    _hintText.text = TextTranslator.GetText(_hintTable.hintDataList[x].hintUnit);
                    _answerText.text = TextTranslator.GetText(_hintTable.hintDataList[x].answerUnit);
                    _answerImage.sprite = _hintTable.hintDataList[x].answerImage;
                });
        }
    }
}
