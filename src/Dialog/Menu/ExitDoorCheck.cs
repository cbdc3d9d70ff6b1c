/*
 * Sets a menu element's alpha from saved progress. The element counts as active only when the
 * saved clear list exists and marks PanelType.BodyScale as cleared. An isShow element is visible
 * only while active, and an isHide element only while inactive. With both flags set isHide wins
 * because it is applied second, and with neither set the alpha is left unchanged.
 */
using System.Collections.Generic;
using Dorvimex.Game.Panels;
using UnityEngine;

namespace Dorvimex.Dialog.Menu
{
    public class ExitDoorCheck : MonoBehaviour
    {
        [SerializeField]
        private bool isShow;

        [SerializeField]
        private bool isHide;
        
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

        private void Awake()
        {
            if (!ES3.KeyExists("PanelModel_ClearList"))
            {
                Inactivate();

                return;
            }

            // Indexing throws KeyNotFoundException if the saved dictionary has no BodyScale entry.
            var clearList = ES3.Load<Dictionary<PanelType, bool>>("PanelModel_ClearList");
            
            if (!clearList[PanelType.BodyScale])
            {
                Inactivate();

                return;
            }

            Activate();
        }

        private void Activate()
        {
            if (isShow)
            {
                CanvasGroup.alpha = 1.0f;
            }
            
            if (isHide)
            {
                CanvasGroup.alpha = 0.0f;
            }
        }
        
        private void Inactivate()
        {
            if (isShow)
            {
                CanvasGroup.alpha = 0.0f;
            }
            
            if (isHide)
            {
                CanvasGroup.alpha = 1.0f;
            }
        }
    }
}
