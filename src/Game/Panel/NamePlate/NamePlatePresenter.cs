/*
 * Turns clicks on the front plate into NamePlateModel.ToggleFrontPlate calls, and turns each
 * change of the model's flag into FrontPlateView.Show or Hide. The model must sit on this
 * GameObject, and the view and the Trigger must sit on _frontPlate.
 */
using System;
using UnityEngine;
using Dorvimex.Common.UI;
using UniRx;

namespace Dorvimex.Game.Panel.NamePlate
{
    public class NamePlatePresenter : MonoBehaviour
    {
        /// <summary>
        /// 表側の名札のオブジェクト
        /// </summary>
        [SerializeField]
        GameObject _frontPlate;
        
        FrontPlateView _frontPlateView;
        Trigger _trigger;
        NamePlateModel _namePlateModel;
        
        void Start()
        {
            _namePlateModel = GetComponent<NamePlateModel> ();

            _frontPlateView = _frontPlate.GetComponent<FrontPlateView> ();
            _trigger = _frontPlate.GetComponent<Trigger> ();

            _trigger.OnClick
            .Subscribe(_ => 
            {
                _namePlateModel.ToggleFrontPlate ();
            });

            // Publish().RefCount() shares one subscription between both branches below, and the
            // property's current value, which starts true, reaches the Show branch at once.
            var isShowedFront = _namePlateModel.IsShowedFront
            .DistinctUntilChanged ()
            .Publish ()
            .RefCount ();

            isShowedFront
            .Where (x => x)
            .Subscribe (item =>
            {
                _frontPlateView.Show ();
            })
            .AddTo (this.gameObject);

            isShowedFront
            .Where(x => !x)
            .Subscribe(t => 
            {
                _frontPlateView.Hide ();
            })
            .AddTo (this.gameObject);

        }
    }
}
