// Stand-in for Unity's runtime services: the host sets Time.deltaTime each frame, the system
// language comes from the machine's UI culture.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
    }

    public enum SystemLanguage { English, German, Portuguese, Spanish, French, Italian, Unknown }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                string language = (culture.IsNeutralCulture ? culture : culture.Parent).EnglishName;
                return Enum.TryParse(language, out SystemLanguage value) ? value : SystemLanguage.Unknown;
            }
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Only forces garbage collection, unlike Unity, which unloads unused assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() => GC.Collect();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string loadedScene;

        // Unloads every live object not kept by DontDestroyOnLoad, sending it OnDisable.
        public static void LoadScene(string sceneName)
        {
            // Runs at once, unlike Unity, which completes the load in the next frame.
            foreach (GameObject gameObject in GameObject.live.FindAll(g => !g.kept))
            {
                gameObject.SendMessage("OnDisable");
                GameObject.live.Remove(gameObject);
            }
            loadedScene = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Color32 color;
        public Sprite sprite;
    }
}
