/*
 * Opens a configured UI panel when the first ITrigger on this GameObject reports a click. It then
 * shows a caption unless the caption is CaptionType.None.
 */
using Dorvimex.Common;
using Dorvimex.Game.Caption;
using Dorvimex.Game.Panels;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage
{
    /// <summary>
    /// UIのパネルを開くクラス
    /// </summary>
    public class PanelOpenPresenter : MonoBehaviour
    {
        [SerializeField] private PanelType _targetPanel;
        
        [Inject] private readonly PanelParentModel _panelParentModel;
        
        [SerializeField] private CaptionType _captionType;

        [Inject] private readonly CaptionModel _captionModel;
        
        private void Start()
        {
            // There is no RequireComponent here, so the object must carry some ITrigger or
            // GetComponent finds none.
            GetComponent<ITrigger>().OnClick.Subscribe(_ =>
            {
                OpenPanel();
            }).AddTo(gameObject);
        }

        /// <summary>
        /// パネルを開かせる
        /// </summary>
        private void OpenPanel()
        {
            _panelParentModel.OpenPanel(_targetPanel);
            
            // The panel still opens when no caption is set; None only skips the caption.
            if (_captionType == CaptionType.None)
            {
                return;
            }
            
            _captionModel.ShowCaption(_captionType);
        }
    }
}
