/*
 * Draws the three counter scores for the JugemGame panel and handles clearing it. Redraws read
 * every counter from ES3 storage, because this model publishes only its own counter. When the
 * model becomes cleared, the panel is marked cleared in the parent model and closed one second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Panels.JugemGame
{
    public class JugemGamePresenter : MonoBehaviour
    {
        private JugemGameModel _jugemGameModel;
        [SerializeField] private List<ScoreNumberView> _scoreNumberViewList;
        [Inject] private PanelParentModel _panelParentModel;

        private void Start()
        {
            _jugemGameModel = GetComponent<JugemGameModel>();

            InitView();

            _jugemGameModel._jugemNumber
                .DistinctUntilChanged()
                .Subscribe(x => { RedrawScore(); });

            // A reset can leave this counter's value unchanged, which DistinctUntilChanged would
            // filter out, so OnReset triggers its own redraw.
            _jugemGameModel.OnReset
                .Subscribe(_ => { RedrawScore(); });

            _jugemGameModel.IsCleared
                .DistinctUntilChanged()
                .Where(x => x == true)
                .Subscribe(_ => StartCoroutine("Clear"));
        }

        private IEnumerator Clear()
        {
            _panelParentModel.ClearedPanel(PanelType.JugemGame);
            // The panel is marked cleared first, then closed after a one-second wait.
            yield return new WaitForSeconds(1);
            _panelParentModel.ClosePanel();
        }

        private void InitView()
        {
            if (!_jugemGameModel.CanPlay)
            {
                // The score images are disabled here, and Show only swaps their sprite, so they
                // stay hidden even though later redraws still run.
                _scoreNumberViewList[0].Hide();
                _scoreNumberViewList[1].Hide();
                _scoreNumberViewList[2].Hide();
            }
        }

        private void RedrawScore()
        {
            // A counter with no saved key keeps its current image.
            if (ES3.KeyExists($"JugemGameModel{JugemGameType.GameA}JugemNumber"))
            {
                _scoreNumberViewList[0].Show(ES3.Load<int>($"JugemGameModel{JugemGameType.GameA}JugemNumber"));
            }

            if (ES3.KeyExists($"JugemGameModel{JugemGameType.GameB}JugemNumber"))
            {
                _scoreNumberViewList[1].Show(ES3.Load<int>($"JugemGameModel{JugemGameType.GameB}JugemNumber"));
            }

            if (ES3.KeyExists($"JugemGameModel{JugemGameType.GameC}JugemNumber"))
            {
                _scoreNumberViewList[2].Show(ES3.Load<int>($"JugemGameModel{JugemGameType.GameC}JugemNumber"));
            }
        }
    }
}
