/*
 * Stores whether a point has been tapped, restored in Awake from the ES3 key "TapPointModel" plus
 * the serialized suffix. TapPoint sets the flag and saves it.
 */
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Stage
{
    public class TapPointModel : MonoBehaviour
    {
        public ReactiveProperty<bool> IsTapped { get; } = new ReactiveProperty<bool>(false);
        
        [SerializeField]private string _saveSuffix;

        private void Awake()
        {
            if (!ES3.KeyExists("TapPointModel" + _saveSuffix))
            {
                return;
            }
            IsTapped.Value = ES3.Load<bool>("TapPointModel" + _saveSuffix);
        }

        public void TapPoint()
        {
            // Repeat taps return early, so only the first tap saves and notifies.
            if (IsTapped.Value)
            {
                return;
            }

            IsTapped.Value = true;
            ES3.Save("TapPointModel" + _saveSuffix, IsTapped.Value);
        }
    }
}
