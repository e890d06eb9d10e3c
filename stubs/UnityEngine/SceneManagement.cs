// Stand-in for the Unity engine's scenes and UI buttons: only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The build settings: each scene's name and what lays out its objects.</summary>
        public static Dictionary<string, Action> buildSettings = new();
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            if (!buildSettings.TryGetValue(sceneName, out Action layOut))
            {
                throw new ArgumentException(sceneName + " is not in the build settings");
            }
            GameObject.all.Clear();
            PlayerLoop.touching.Clear();
            active.name = sceneName;
            layOut();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Action onClick;
    }
}
