/*
 * Shows, on a small stand image, the item saved at _standIndex in the list WoodBallStandModel
 * writes under the same ES3 key. The list is read at start and again on each SaveFlagModel.OnCheck
 * signal, and the subscription ends with this object.
 */
using Dorvimex.Game.Stage;
using UnityEngine;
using UniRx;

namespace Dorvimex.Game.Panels.WoodBallStand
{
    public class SmallWoodBallStandPresenter : MonoBehaviour
    {
        [Zenject.Inject] private readonly SaveFlagModel _saveFlagModel;
        [SerializeField] int _standIndex;
        private SmallWoodBallStandView _smallWoodBallStandView;

        private void Start()
        {
            _smallWoodBallStandView = GetComponent<SmallWoodBallStandView>();
            
            CheckSaveData();
            _saveFlagModel.OnCheck
                .Subscribe(_ =>
                {
                    CheckSaveData();
                })
                .AddTo(gameObject);
        }
        
        private void CheckSaveData()
        {
            // With no saved list the image keeps its current state.
            if (!ES3.KeyExists("WoodBallStandModel_ItemList")) return;
            var itemList = ES3.Load<System.Collections.Generic.List<Items.ItemType>>("WoodBallStandModel_ItemList");
            _smallWoodBallStandView.ChangeImage(itemList[_standIndex]);
        }
    }
}
