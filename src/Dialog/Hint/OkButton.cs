/*
 * Handles the dialog's OK button for a hint, an answer, or both. Before the matching ad has been
 * viewed, a press tells HintModel which content is pending and starts the reward ad. After that, a
 * press switches the dialog contents instead.
 */
using Dorvimex.Ads;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Dorvimex.Dialog.Hint
{
    public class OkButton : MonoBehaviour
    {
        [Inject] private readonly HintModel _hintModel;
        [Inject] private readonly AdMobReward _adMobReward;

        [SerializeField] private bool _isHint;
        [SerializeField] private bool _isAnswer;

        private void Start()
        {
            // Each click runs ClickButton directly; the subscription is not tied to this object's
            // lifetime here.
            GetComponent<Button>().OnClickAsObservable().Subscribe(_ =>
            {
                ClickButton();
            });
        }

        private void ClickButton()
        {
            if (_isHint)
            {
                if (!_hintModel.HasViewedAdForHint.Value)
                {
                    // ReadyAds gets the target state before ShowRewardAd, so HintModel already
                    // knows what the ad is for when the ad flow starts.
                    _hintModel.ReadyAds(HintState.Hint);
                    _adMobReward.ShowRewardAd();
                    return;
                }
                else
                {
                    _hintModel.ChangeContents(HintState.Hint);
                }
            }

            // Both flags may be set; each return stops a press that started an ad from going on to
            // another ad or page.
            if (_isAnswer)
            {
                if (!_hintModel.HasViewedAdForAnswer.Value)
                {
                    _hintModel.ReadyAds(HintState.Answer);
                    _adMobReward.ShowRewardAd();
                    return;
                }

                // Reached only when the answer ad has already been viewed.
                _hintModel.ChangeContents(HintState.Answer);
            }
        }
    }
}
