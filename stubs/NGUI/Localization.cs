// Stand-in for NGUI's Localization: reads the CSV text asset Resources/Localization (first row
// KEY,English,<other languages>; quoted fields allowed) on first use and answers the current
// language's text for a key, or the key itself when there is none.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string[]> _dictionary;
    static string[] _languages = new string[0];
    static string _language;

    public static Dictionary<string, string[]> dictionary { get { Load(); return _dictionary; } }
    public static string[] knownLanguages { get { Load(); return _languages; } }

    /// <summary>One of knownLanguages; a language the file lacks leaves the current one.</summary>
    public static string language
    {
        get { Load(); return _language; }
        set { Load(); if (_languages.Contains(value)) _language = value; }
    }

    public static string Get(string key) => Get(key, false);
    public static string Get(string key, bool warnIfMissing)
    {
        Load();
        int i = System.Array.IndexOf(_languages, _language);
        if (key != null && _dictionary.TryGetValue(key, out var row) && i >= 0 && i < row.Length && row[i] != "") return row[i];
        if (warnIfMissing) Debug.LogWarning("Localization key not found: '" + key + "' for language " + _language);
        return key;
    }

    static void Load()
    {
        if (_dictionary != null) return;
        _dictionary = new Dictionary<string, string[]>();
        var asset = Resources.Load<TextAsset>("Localization");
        if (asset == null) return;
        var rows = ParseCsv(asset.text);
        if (rows.Count == 0) return;
        _languages = rows[0].Skip(1).ToArray();
        // The first language column becomes current at load, where NGUI starts from the language
        // kept in PlayerPrefs.
        _language = _languages.FirstOrDefault();
        foreach (var row in rows)
            if (row.Count > 0 && row[0] != "") _dictionary[row[0]] = row.Skip(1).ToArray();
    }

    static List<List<string>> ParseCsv(string text)
    {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
            else if (c == '\n' || c == '\r')
            {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                row.Add(field.ToString()); field.Clear();
                if (row.Count > 1 || row[0] != "") rows.Add(row);
                row = new List<string>();
            }
            else field.Append(c);
        }
        row.Add(field.ToString());
        if (row.Count > 1 || row[0] != "") rows.Add(row);
        return rows;
    }
}
