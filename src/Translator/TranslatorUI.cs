/*
 * Sets the sibling UI Text component to the translation for id once, in Awake. A missing key logs
 * an error and leaves the text unchanged. upperCase is applied here rather than through
 * translate's flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Translator
{
    public class TranslatorUI : MonoBehaviour
    {
 
        public string id = "";
        public bool upperCase;
        public void Awake()
        {
            translator();
        }

        private Text textCache;
        private void translator()
        {
            if (getText() != null)
            {
                var resultText = Translator.instance().translate(id);

                if (string.IsNullOrEmpty(resultText))
                {
                    Debug.LogError("Translator id : " + id + ", Not exists!");
                    return;
                }
                
                if (upperCase) resultText = resultText.ToUpper();
                getText().text = resultText;
               
            }
        }

        private Text getText()
        {
            // Unity's overloaded check also treats a destroyed component as missing, which prompts
            // a fresh lookup.
            if (!textCache)
            {
                textCache = GetComponent<Text>();
            }

            return textCache;
        }
        
    }   
}
