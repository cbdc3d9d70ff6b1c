/*
 * Closes the open panel one second after the IClearPanel on this GameObject changes to cleared,
 * then zooms the viewpoint out if isZoomOut is set. Start watches the flag, and the coroutine does
 * the timed close.
 */
using UnityEngine;
using Dorvimex.Game.Stage.Wall;
using Dorvimex.Game.Panels.Interface;
using Zenject;
using UniRx;
using System.Collections;
using Sirenix.OdinInspector;

namespace Dorvimex.Game.Panels
{
    public class ClearWhenPanelClosePresenter : MonoBehaviour
    {
        /// <summary>
        /// ズームアウトするかどうか
        /// </summary>
        [LabelText("ズームアウトするか")]
        [SerializeField]
        bool isZoomOut = true;
        
        [Inject]
        readonly PlayerViewpointModel _playerViewpointModel;

        [Inject]
        readonly PanelParentModel _panelParentModel;

        void Start()
        {
            // Skip(1) drops the value the flag already holds when subscribed, so a panel restored
            // as cleared does not close itself; only a later change to true starts the coroutine.
            GetComponent<IClearPanel> ().IsCleared
            .DistinctUntilChanged ()
            .Skip (1)
            .Where (x => x)
            .Subscribe (_ => 
            {
                // The coroutine is started by name, so renaming ClearedFirstTime breaks this call
                // without a compile error.
                StartCoroutine ("ClearedFirstTime");
            })
            .AddTo (this.gameObject);
        }

        /// <summary>
        /// 初回クリア時に1秒後にPanelを閉じる
        /// </summary>
        IEnumerator ClearedFirstTime ()
        {
            yield return new WaitForSeconds (1);

            _panelParentModel.ClosePanel ();

            yield return null;

            if(isZoomOut)
            {
                _playerViewpointModel.ZoomOut ();
            }
        }
    }
}
