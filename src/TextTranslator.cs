/*
 * Only when the system language is Russian, puts Translation into the attached Text, replacing
 * each NEWLINE marker with a line break, on Awake and every enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextTranslator : MonoBehaviour {
    public string Translation;
    void Awake ()
    {
        Translate();
    }

    void OnEnable()
    {
        Translate();
    }
	
	public void Translate () {
            if (Application.systemLanguage.ToString() == "Russian")
            {
            Translation = Translation.Replace("NEWLINE", "\n");
            GetComponent<Text>().text = Translation;
            }
    }
}
