/*
 * Activates views the first time a point is tapped. Start gathers IActivateView components from
 * this object and the listed GameObjects and applies the saved tap state to them. It then forwards
 * StageTrigger clicks to TapPointModel.TapPoint and activates every view when IsTapped changes.
 * Nothing here requires TapPointModel or StageTrigger, so both must be on this GameObject.
 */
using System.Collections.Generic;
using Dorvimex.Common;
using Dorvimex.Common.Audio;
using Dorvimex.Game.Caption;
using Dorvimex.Game.Items;
using Sirenix.OdinInspector;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage
{
    public class TapPointPresenter : MonoBehaviour
    {
        private readonly List<IActivateView> _otherActivateViewList = new List<IActivateView>();
        private readonly List<IActivateView> _activateViewList = new List<IActivateView>();
        
        private TapPointModel _tapPointModel;
        
        [LabelText("アクティベートするGameObjectのリスト")]
        [SerializeField]
        private List<GameObject> _otherActivateGameObjectList;
        
        private void Start()
        {
            _activateViewList.AddRange(GetComponents<IActivateView>());
            
            foreach (var t in _otherActivateGameObjectList)
            {
                if (t.GetComponent<IActivateView>() != null)
                {
                    _otherActivateViewList.Add(t.GetComponent<IActivateView>());
                }
            }

            // This object's own views come before the listed objects' views. Each listed object
            // adds at most its first IActivateView.
            _activateViewList.AddRange(_otherActivateViewList);
            
            _tapPointModel = GetComponent<TapPointModel>();
            
            InitView();
            SubscribeView();
            SubscribeModel();
        }
        
        /// <summary>
        /// Viewを初期化
        /// </summary>
        private void InitView()
        {
            // The saved state is applied with false here, whereas a new tap in SubscribeModel
            // passes true.
            if (_tapPointModel.IsTapped.Value)
            {
                foreach (var t in _activateViewList)
                {
                    t.Activate(false);
                }
            }
            else
            {
                foreach (var t in _activateViewList)
                {
                    t.Inactivate(false);
                }
            }
        }
        
        /// <summary>
        /// Viewでの挙動を登録
        /// </summary>
        private void SubscribeView()
        {
            GetComponent<StageTrigger>().OnClick.Subscribe(_ =>
            {
                _tapPointModel.TapPoint();
            }).AddTo(gameObject);
        }

        /// <summary>
        /// Modelでのイベントを受け取る
        /// </summary>
        private void SubscribeModel()
        {
            // Skip(1) drops the value emitted on subscribe. TapPointModel only ever sets the flag
            // to true, so the views activate on the first tap.
            _tapPointModel.IsTapped.Skip(1).DistinctUntilChanged().Subscribe(_ =>
            {
                foreach (var t in _activateViewList)
                {
                    t.Activate(true);
                }
            });
        }
    }
}
