using System.Collections;
using UnityEngine;

namespace LoveDance.Client.Loader
{
    /// <summary>
    /// Loads a stage scene (the level res/Levels/&lt;name&gt;.view) and waits until it is in.
    /// </summary>
    public static class SceneLoader
    {
        public static IEnumerator LoadStageScene(string sceneName)
        {
            AsyncOperation op = Application.LoadLevelAsync(sceneName);
            while (!op.isDone)
            {
                yield return null;
            }
        }
    }
}
