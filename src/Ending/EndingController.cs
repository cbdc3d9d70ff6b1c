/*
 * Runs the ending sequence. Awake hides the backdrop, light overlay, three texts and three
 * buttons, and Start switches the audio and starts the Ending coroutine. The light fades in over 3
 * seconds and holds until 5 seconds; then the background is turned on beneath it and the light
 * fades out over 3 seconds to reveal it. A sound plays, the texts fade in and rise 24 units one
 * second apart, and 4 seconds later the buttons fade in, with the top button half a second behind
 * the others.
 */
using System.Collections;
using DG.Tweening;
using Dorvimex.Common.Audio;
using UnityEngine;
using Zenject;

namespace Dorvimex.Ending
{
    public class EndingController : MonoBehaviour
    {
        [Inject]
        private AudioManager _audioManager;

        [SerializeField]
        private CanvasGroup _backgroundCanvasGroup = default;

        [SerializeField]
        private CanvasGroup _lightCanvasGroup = default;

        [SerializeField]
        private GameObject _text1 = default;

        [SerializeField]
        private GameObject _text2 = default;

        [SerializeField]
        private GameObject _text3 = default;

        [SerializeField]
        private GameObject _reviewButton = default;

        [SerializeField]
        private GameObject _tweetButton = default;
        
        [SerializeField]
        private GameObject _toTopButton = default;

        /// <summary>
        /// Everything starts invisible, and each text is moved down 24 local units so the animation
        /// in Ending can slide it back up to its authored spot.
        /// </summary>
        private void Awake()
        {
            _lightCanvasGroup.alpha = 0.0f;
            _backgroundCanvasGroup.alpha = 0.0f;

            _text1.GetComponent<CanvasGroup>().alpha = 0.0f;
            _text2.GetComponent<CanvasGroup>().alpha = 0.0f;
            _text3.GetComponent<CanvasGroup>().alpha = 0.0f;

            _text1.GetComponent<RectTransform>().localPosition += new Vector3(0.0f, -24.0f, 0.0f);
            _text2.GetComponent<RectTransform>().localPosition += new Vector3(0.0f, -24.0f, 0.0f);
            _text3.GetComponent<RectTransform>().localPosition += new Vector3(0.0f, -24.0f, 0.0f);

            _reviewButton.GetComponent<CanvasGroup>().alpha = 0.0f;
            _tweetButton.GetComponent<CanvasGroup>().alpha = 0.0f;
            _toTopButton.GetComponent<CanvasGroup>().alpha = 0.0f;
        }

        private void Start()
        {
            _audioManager.ChangeEnding();

            // The coroutine is started by name, so renaming Ending without changing this string
            // stops the sequence from running.
            StartCoroutine("Ending");
        }

        private IEnumerator Ending()
        {
            _lightCanvasGroup.DOFade(1.0f, 3.0f);

            // The wait covers the 3 second fade plus 2 seconds fully lit.
            yield return new WaitForSeconds(5.0f);

            _backgroundCanvasGroup.alpha = 1.0f;

            _lightCanvasGroup.DOFade(0.0f, 3.0f);

            yield return new WaitForSeconds(3.0f);

            _audioManager.PlaySoundEffect(SoundEffect.Kamome);

            // Clearing blocksRaycasts on the light overlay lets clicks reach the content beneath
            // it from here on.
            _lightCanvasGroup.blocksRaycasts = false;

            _text1.GetComponent<CanvasGroup>().DOFade(1.0f, 1.0f);
            _text2.GetComponent<CanvasGroup>().DOFade(1.0f, 1.0f).SetDelay(1.0f);
            _text3.GetComponent<CanvasGroup>().DOFade(1.0f, 1.0f).SetDelay(2.0f);

            // SetRelative moves each text by +24 from where it is, undoing Awake's -24 so it ends
            // at its authored position; with the delays, text 3 settles at 3 seconds.
            _text1.GetComponent<RectTransform>().DOLocalMoveY(24.0f, 1.0f).SetRelative();
            _text2.GetComponent<RectTransform>().DOLocalMoveY(24.0f, 1.0f).SetDelay(1.0f).SetRelative();
            _text3.GetComponent<RectTransform>().DOLocalMoveY(24.0f, 1.0f).SetDelay(2.0f).SetRelative();

            // Four seconds covers text 3's 2 second delay and 1 second tween, with one second to
            // spare.
            yield return new WaitForSeconds(4.0f);

            _reviewButton.GetComponent<CanvasGroup>().DOFade(1.0f, 0.3f);
            _tweetButton.GetComponent<CanvasGroup>().DOFade(1.0f, 0.3f);
            _toTopButton.GetComponent<CanvasGroup>().DOFade(1.0f, 0.3f).SetDelay(0.5f);
        }
    }
}
