// Stand-in for SocialConnector, the phone's share sheet: a plain stand-in that records and logs the
// shared text.
using UnityEngine;

namespace SocialConnector
{
    public static class SocialConnector
    {
        static SocialConnector() => StandIn.Resetting += () => LastShared = null;

        /// <summary>The text of the last Share since StandIn.Reset, or null.</summary>
        public static string LastShared { get; private set; }

        public static void Share(string text)
        {
            LastShared = text;
            Debug.Log("SocialConnector: share \"" + text + "\"");
        }
    }
}
