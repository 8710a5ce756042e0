/*
 * Loads translations once from a JSON resource and answers lookups by key. instance() builds the
 * singleton and calls load(). load() reads the dictionary, picks the entry matching the device
 * language or falls back to English, and copies its key/text pairs into a hashtable that
 * translate() reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Translator
{
    
    public class Translator
    {
        private const string file_dictionary_path = "Dictionary/dictionary";
        private Hashtable htTranslates = new Hashtable();

        [System.Serializable]
        public class TranslationTO
        {
            public string key;
            public string text;
        }
        
        [System.Serializable]
        public class IdiomaTO
        {
            public string id;
            public string description;
            public List<TranslationTO> translations = new List<TranslationTO>();
        }

        [System.Serializable]
        public class DictionaryTO
        {
            public List<IdiomaTO> idiomas = new List<IdiomaTO>();
        }

        private void load()
        {
            var textFile = Resources.Load<TextAsset>(file_dictionary_path);
            if (textFile == null)
            {
                Debug.LogError("Translator: Arquivo de traducoes nao encontrado!");
                return;
            }
            
            // JsonUtility fills these Serializable classes by field name, so the JSON field names
            // must match key, text, id, description, translations and idiomas.
            var databaseTranslation = JsonUtility.FromJson<DictionaryTO>(textFile.text);
            
            var languageSystem = Application.systemLanguage;
            // Ids are compared case-insensitively with the SystemLanguage name, so "portuguese"
            // matches SystemLanguage.Portuguese.
            var idioma = databaseTranslation.idiomas.Find(f => f.id.ToUpper().Equals(languageSystem.ToString().ToUpper()));
            if (idioma == null)
            {
                idioma = databaseTranslation.idiomas.Find(f => f.id.ToUpper().Equals(SystemLanguage.English.ToString().ToUpper()));
            }
            
            htTranslates.Clear();
            foreach (var translateTO in idioma.translations)
            {
                // Add throws on a repeated key, so keys must be unique within a language.
                htTranslates.Add(translateTO.key, translateTO.text);
            }
        }
        
        public string translate(string id)
        {
            return translate(id, false);
        }
        
        public string translate(string id, bool upper)
        {
            if (htTranslates != null)
            {
                // A key that is not present gives null, and a missing resource leaves the table
                // empty, so every lookup then gives null.
                string text = (string)htTranslates[id];
                if (upper && !string.IsNullOrEmpty(text)) text = text.ToUpper();
                return text;
            }
            else
            {
                return "";
            }
        }
        
        static Translator _translator;
        public static Translator instance()
        {
            if (_translator == null)
            {
                _translator = new Translator();
                _translator.load();
            }

            return _translator;
        }


    }   
}
