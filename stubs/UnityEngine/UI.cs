// A stand-in for the Unity engine.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, System.Action> scenes = new();
        /// <summary>
        /// Builds the scene at once; Unity loads it the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            GameObject.scene.Clear();
            scenes[sceneName]();
        }
    }
}
