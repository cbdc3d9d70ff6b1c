/*
 * Deletes HintModel's hint and answer save file at start, so ad unlocks last only until this scene
 * next starts.
 */
using UnityEngine;

namespace Dorvimex.Systems
{
    public class InitialHintSaveFile : MonoBehaviour
    {
        private void Start()
        {
            if (ES3.FileExists("HintAndAnswer.es3"))
            {
                ES3.DeleteFile("HintAndAnswer.es3");
            }
        }
    }
}
