// Stand-in for Firebase (FirebaseApp dependency check and Firebase Analytics), a service: a plain
// stand-in whose dependencies are always available and which records and logs each analytics event.
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public static class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            Debug.Log("Firebase: dependencies " + DependencyStatus.Available);
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        private static readonly List<string> _logged = new List<string>();

        static FirebaseAnalytics() => StandIn.Resetting += () => _logged.Clear();

        /// <summary>Events logged since the last StandIn.Reset, as "name parameter=value".</summary>
        public static IReadOnlyList<string> Logged => _logged;

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            var line = $"{name} {parameterName}={parameterValue}";
            _logged.Add(line);
            Debug.Log("FirebaseAnalytics: " + line);
        }
    }
}
