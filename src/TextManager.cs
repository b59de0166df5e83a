using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts shown to the player, by id, from the text table of the current language
/// (Resources/table/Text_EN: id, tab, text). The table loads on the first lookup if no language
/// was loaded yet.
/// </summary>
public class TextManager
{
    public enum LANGUAGE
    {
        EN,
    }

    private static TextManager s_Instance = null;
    public static TextManager GetInstance()
    {
        if (s_Instance == null)
        {
            s_Instance = new TextManager();
        }
        return s_Instance;
    }

    private Dictionary<int, string> mDicText = null;
    private LANGUAGE mLanguage = LANGUAGE.EN;

    public void LoadLanguage(LANGUAGE _language)
    {
        mLanguage = _language;
        mDicText = new Dictionary<int, string>();

        List<string[]> _rows = ClientTableDataManager.LoadTable("Text_" + _language.ToString());
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            mDicText[ClientTableDataManager.ToInt(_row[0])] = _row[1];
        }
    }

    /// <summary>
    /// The text of _id, or an empty string (logged) when the table has no such id.
    /// </summary>
    public string GetText(int _id)
    {
        if (mDicText == null)
        {
            LoadLanguage(mLanguage);
        }

        string _text;
        if (!mDicText.TryGetValue(_id, out _text))
        {
            Debug.LogError("---text not found---:" + _id);
            return string.Empty;
        }
        return _text;
    }
}
