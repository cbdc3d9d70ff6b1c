/*
 * Shows the red straw according to whether the serialized hold point holds the jug with red water.
 * If it already does at Start, RedStrawView jumps straight to the finished state. Otherwise the
 * first later change to that item disables the hold point's Button, zooms the viewpoint out and
 * starts the animated sequence.
 */
using UnityEngine;
using Zenject;
using Dorvimex.Game.Stage.Wall;
using Dorvimex.Game.Items;
using UniRx;

namespace Dorvimex.Game.Stage.Room0
{
    public class RedStrawPresenter : MonoBehaviour
    {
        [SerializeField]
        ItemHoldPointModel _itemHoldPointModel;

        [Inject]
        readonly PlayerViewpointModel _playerViewpointModel;

        RedStrawView _redStrawView;

        void Start()
        {
            if(_itemHoldPointModel.HoldItem.Value == ItemType.JugWithRedWater)
            {
                GetComponent<RedStrawView> ().InitRedStraw ();
                return;
            }

            _itemHoldPointModel.HoldItem
            .DistinctUntilChanged ()
            .Skip (1)
            .Where (x => x == ItemType.JugWithRedWater)
            .Subscribe (_ => 
            {
                ShowRedStraw ();
            });
        }
        void ShowRedStraw()
        {
	    //誤操作防止にHacchiをいじれなくする
	    _itemHoldPointModel.gameObject.GetComponent<UnityEngine.UI.Button> ().enabled = false;
	    
            _playerViewpointModel.ZoomOut ();
            GetComponent<RedStrawView> ().ShowRedStraw ();
        }
    }
}
