/*
 * Relays a signal with no payload: each FlagUp call pushes Unit to OnCheck subscribers. No state
 * is kept between calls.
 */
using System;
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Stage
{
    /// <summary>
    /// データ保存するか否かのフラグを持つクラス
    /// </summary>
    public class SaveFlagModel : MonoBehaviour
    {
        private readonly Subject<Unit> _subject = new Subject<Unit>();
        public IObservable<Unit> OnCheck => _subject;

        /// <summary>
        /// データの保存選択肢にない変数をPlayerDataセーブ時にSaveさせるために使う
        /// </summary>
        public void FlagUp()
        {
            _subject.OnNext(Unit.Default);
        } 
    }
}
