/*
 * Plays the caution flash on this object's CautionView each time HintModel reports that a reward
 * ad failed.
 */
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Dialog.Hint
{
    public class CautionPresenter : MonoBehaviour
    {
        [Inject]
        private readonly HintModel _hintModel = default;

        private void Start()
        {
            _hintModel.OnFailed.Subscribe(_ =>
            {
                GetComponent<CautionView>().ShowCaution();
            });
        }
    }
}
