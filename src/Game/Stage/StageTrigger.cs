/*
 * Forwards Button clicks to OnClick. The button is enabled only while the zoom state matches
 * _isForZoomIn, so each trigger works either in the zoomed-in view or in the normal view.
 */
using System;
using Dorvimex.Common;
using Dorvimex.Game.Stage.Wall;
using Sirenix.OdinInspector;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Dorvimex.Game.Stage
{
    [RequireComponent(typeof(Button))]
    public class StageTrigger : MonoBehaviour, ITrigger
    {
        private readonly Subject<Unit> _subject = new Subject<Unit>();
        public IObservable<Unit> OnClick => _subject;

        [Inject] private readonly PlayerViewpointModel _playerViewpointModel;

        [LabelText("ズーム時に有効なボタンであるか")]
        [SerializeField] private bool _isForZoomIn;

        private Button _button;
        
        private void Start()
        {
            _button = GetComponent<Button>();
            // IsZoomIn emits its current value on subscribe, so the enabled state is already set
            // in Start. A disabled Button component no longer passes clicks on to OnClick.
            _playerViewpointModel.IsZoomIn.DistinctUntilChanged().Subscribe(x =>
            {
                _button.enabled = x == _isForZoomIn;
            }).AddTo(gameObject);
            
            InitButtonObservable();
        }

        /// <summary>
        /// ボタン押下のオブザーバブルを初期化
        /// </summary>
        private void InitButtonObservable()
        {
            _button.OnClickAsObservable().Subscribe(a =>
            {
                _subject.OnNext(a);
            }).AddTo(gameObject);
        }
    }
}
