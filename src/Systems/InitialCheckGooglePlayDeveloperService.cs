/*
 * At start, asks Firebase to check and fix its dependencies, and logs an error naming the status
 * when they are not available; nothing waits on the result.
 */
using UnityEngine;
using Firebase;

namespace Dorvimex.Systems
{
    public class InitialCheckGooglePlayDeveloperService : MonoBehaviour
    {
        private void Start()
        {
            FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
            {
                // ContinueWith runs this callback on a thread-pool thread, so Unity objects should
                // not be touched here.
                var dependencyStatus = task.Result;
                if (dependencyStatus != DependencyStatus.Available)
                {
                    Debug.LogError("Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        }
    }
}
