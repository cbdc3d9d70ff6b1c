/*
 * Keeps a saved "used" flag for one item use point. Awake restores it from ES3 under
 * "ItemUsePointModel" plus the serialized suffix. UseItem sets the flag and saves it only the
 * first time.
 */
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Stage
{
    public class ItemUsePointModel : MonoBehaviour
    {
        public ReactiveProperty<bool> IsUsed { get; } = new ReactiveProperty<bool>(false);
        
        [SerializeField]private string _saveSuffix;
        
        /// <summary>
        /// Unity runs Awake before any Start, so the presenter's InitView already sees the restored
        /// value.
        /// </summary>
        private void Awake()
        {
            if (!ES3.KeyExists("ItemUsePointModel" + _saveSuffix))
            {
                return;
            }
            IsUsed.Value = ES3.Load<bool>("ItemUsePointModel" + _saveSuffix);
        }

        public void UseItem()
        {
            if (IsUsed.Value)
            {
                return;
            }

            IsUsed.Value = true;
            ES3.Save("ItemUsePointModel" + _saveSuffix, IsUsed.Value);
        }
        
        
    }
}
