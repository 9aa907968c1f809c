/*
 * Serves localized strings from an XML resource held in static fields. The first Start creates the
 * document and sets the language to eng; every Start reloads the file. GetPhrase answers only when
 * the last load succeeded, selecting a group's text by id for the current language.
 */
using UnityEngine;
using System.Xml;

public class Localizations : MonoBehaviour {
    public enum LanguageType
    {
        /// <summary>
        /// Numbering starts at 1, so SetCurrLanguage(1) selects eng and 2 selects rus.
        /// </summary>
        eng = 1,
        rus
    };

    private static XmlDocument localizations;
    public static int countLanguage = 2;

    private static Localizations.LanguageType _currLanguage;

    private static bool init = false;

    private static Localizations.LanguageType GetCurrLangType()
    {
        return _currLanguage;
    }

	public static void SetCurrLanguage(int l) {
        _currLanguage = (LanguageType)l;
    }

    public static int GetCurrLanguage()
    {
        return (int)_currLanguage;
    }

    private static bool isLoaded = false;

	// Use this for initialization
	void Start () {
	    if (!init){
            localizations = new XmlDocument();
            // A null XmlResolver keeps the parser from fetching external resources while loading.
            localizations.XmlResolver = null;
            // Only the first Start does this, replacing any language set before it; later
            // instances keep the current choice.
            _currLanguage = LanguageType.eng;
            init = true;
        }
        isLoaded = LoadFile();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static string GetPhrase(string phrase) {
        if (isLoaded)
        {
            // The language goes in by enum name. For example, phrase start in English yields
            // /localizations/group[@id = 'start']/text[@lang = 'eng']; a value outside the enum
            // becomes its number and finds no node.
            string query = "/localizations/group[@id = '" + phrase + "']/text[@lang = '" + GetCurrLangType() + "']";
            XmlNode node = localizations.SelectSingleNode(query);
            if (node == null)
            {
                return "phrase don't found";
            }
            return node.InnerText;
        }
        else {
            return "file don't load";
        }
    }

    private bool LoadFile()
    {
        string filesPath = "Localizations/";
        string fileName = "Localizations";

        TextAsset textAsset = null;

        // Loads Localizations/Localizations from a Resources folder; a missing asset leaves
        // isLoaded false.
        textAsset = (TextAsset) Resources.Load(filesPath + fileName);
        if (textAsset != null)
        {
            localizations.LoadXml(textAsset.text);
            return true;
        }
        return false;
    }

}
