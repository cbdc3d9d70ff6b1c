/*
 * Plays an explosion effect when this model's counter reaches 10 and hides it when the counter
 * returns to 1; other values leave it as it is. The ReactiveProperty delivers its current value on
 * subscribe, so a counter already at 10 at Start also shows the effect.
 */
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.JugemGame
{
    public class ExplosionPresenter : MonoBehaviour
    {
        [SerializeField] private JugemGameModel _jugemGameModel;
        private Animator _animator;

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

        private void Start()
        {
            _animator = GetComponent<Animator>();

            // Initに関しては何もしない, イベント発生時にアニメーションをReset再生する
            _jugemGameModel._jugemNumber
                .DistinctUntilChanged()
                .Subscribe(
                    x =>
                    {
                        // The counter wraps from 10 to 1, and a reset can also set 1, so the
                        // effect shows when the counter reaches 10 and hides when a wrap or a
                        // reset brings it to 1.
                        if (x == 10)
                        {
                            // 小玉10つ起動アニメーションを再生
                            ShowAnimation();
                        }
                        else if (x == 1)
                        {
                            HideAnimation();
                        }
                    });
        }

        // オブジェクトを非表示にして，Animatorを無効化する
        private void HideAnimation()
        {
            CanvasGroup.alpha = 0;
            // Disabling the Animator stops the effect from running while it is hidden.
            _animator.enabled = false;
        }

        // オブジェクトを表示して，Animatorを有効化する
        private void ShowAnimation()
        {
            CanvasGroup.alpha = 1;
            _animator.enabled = true;
            // Plays on layer 0 from normalized time 0, so each reach of 10 restarts the effect
            // from its beginning.
            _animator.Play("Explosion@Effect", 0, 0);
        }
    }
}
