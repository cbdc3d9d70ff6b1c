/*
 * Sets a menu element's alpha from the saved bool ItemUsePointModelWallEastDoorLock, treating a
 * missing key as false. An isShow element is opaque only when the bool is true, and an isHide
 * element only when it is false. With both flags set isHide wins because it is applied last, and
 * with neither set the alpha is untouched.
 */
using UnityEngine;

namespace Dorvimex.Dialog.Menu
{
    public class FirstDoorCheck : MonoBehaviour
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

        /// <summary>
        /// This runs in Awake, so the alpha is fixed once per instance and a later save does not
        /// update it.
        /// </summary>
        private void Awake()
        {
            if (!ES3.KeyExists("ItemUsePointModelWallEastDoorLock"))
            {
                Inactivate();

                return;
            }

            var canUse = ES3.Load<bool>("ItemUsePointModelWallEastDoorLock");

            if (!canUse)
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
