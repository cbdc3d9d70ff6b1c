using System;
using UniRx;

namespace Dorvimex.Game.Caption
{
    /// <summary>
    /// Hands each caption to show on to OnShowCaption; None shows nothing.
    /// </summary>
    public class CaptionModel
    {
        private readonly Subject<CaptionType> _subject = new Subject<CaptionType>();
        public IObservable<CaptionType> OnShowCaption => _subject;

        public void ShowCaption(CaptionType captionType)
        {
            if (captionType == CaptionType.None) return;

            _subject.OnNext(captionType);
        }
    }
}
