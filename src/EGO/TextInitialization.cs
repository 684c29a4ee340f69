/*
 * Persistent singleton that loads the localized UI strings at startup and then opens the main
 * menu. Awake picks a JSON text asset by the system language, falls back to English, and parses
 * it. Start runs after every Awake; it turns the "data" array into a key-to-value dictionary and
 * keeps the object across scene loads. Lookups assume the shape {"data": [{"key": ..., "value":
 * ...}, ...]}.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace EGO
{
    public class TextInitialization : MonoBehaviour
    {
        public static TextInitialization instance;

        public TextAsset EnglishText;
        public TextAsset GermanText;
        public TextAsset PortugalText;
        public TextAsset SpanishText;
        public TextAsset FrenchText;
        public TextAsset ItalianText;

        /// <summary>
        /// Parsed tree for the chosen language. It is filled in Awake, so Start and the getters
        /// rely on it being set.
        /// </summary>
        private JSONNode config;
        private int countElements;
        /// <summary>
        /// Filled only on the first instance. Each key in data must be unique, because
        /// Dictionary.Add throws on a repeat.
        /// </summary>
        public Dictionary<string, string> dictionary;

        void Awake()
        {
            // A later copy keeps its own fields empty and does not load text; only the first
            // instance fills the static reference. Its Start only opens the main menu again.
            if (instance != null)
            {
                return;
            }
            instance = this;
            LoadTextConfigurations();
        }

        void Start()
        {
            if (instance != this)
            {
                SceneManager.LoadScene("MainMenu");
                return;
            }
            // Keeps this object, and so the dictionary, alive across the MainMenu load below.
            DontDestroyOnLoad(gameObject);
            
            dictionary = new Dictionary<string, string>();
            countElements = getCountKeys("data");
            LoadDictionary();                  
            SceneManager.LoadScene("MainMenu");
        }

        void LoadTextConfigurations()
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.English:
                    config = JSON.Parse(EnglishText.text);
                    break;

                case SystemLanguage.German:
                    config = JSON.Parse(GermanText.text);
                    break;

                case SystemLanguage.Portuguese:
                    config = JSON.Parse(PortugalText.text);
                    break;

                case SystemLanguage.Spanish:
                    config = JSON.Parse(SpanishText.text);
                    break;

                case SystemLanguage.French:
                    config = JSON.Parse(FrenchText.text);
                    break;

                case SystemLanguage.Italian:
                    config = JSON.Parse(ItalianText.text);
                    break;

                default:
                    config = JSON.Parse(EnglishText.text);
                    break;
            }
        }

        private void LoadDictionary() {
            for (int i = 0; i < countElements; i++) {
                dictionary.Add(getKeys("data", i), getValue("data", i));
            }
        }

        /// <summary>
        /// Reads config[dialogName][pageIndex]["value"]. getKeys reads the "key" field of the same
        /// entry, so index i pairs them in LoadDictionary.
        /// </summary>
        public string getValue(string dialogName, int pageIndex)
        {
            return config[dialogName][pageIndex]["value"];
        }

        public string getKeys(string dialogName, int pageIndex) {
            return config[dialogName][pageIndex]["key"];
        }

        /// <summary>
        /// Number of children under key, which bounds the indices passed to the two getters.
        /// </summary>
        public int getCountKeys(string key) {
            return config[key].Count;
        }
    }
}
