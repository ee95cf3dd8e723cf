// Replacement for the NGUI user-interface library: the widgets, tweens and localization that the
// game's menus call, written from those calls. Widgets hold their values; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public float fillAmount = 1;
    public Color color = Color.white;
}

public class UISlider : MonoBehaviour
{
    float sliderValue;
    public float value { get { return sliderValue; } set { sliderValue = Mathf.Clamp01(value); } }
}

public class UIButton : MonoBehaviour
{
    public string normalSprite, disabledSprite;
}

public class TweenColor : MonoBehaviour { }

// Types the label's text out again from its start, charsPerSecond at a time.
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    string fullText;
    float typed;

    public void ResetToBeginning()
    {
        fullText = GetComponent<UILabel>().text;
        typed = 0;
        GetComponent<UILabel>().text = "";
    }

    void Update()
    {
        if (fullText == null) return;
        typed += charsPerSecond * Time.deltaTime;
        int count = Mathf.Min(fullText.Length, (int)typed);
        GetComponent<UILabel>().text = fullText.Substring(0, count);
        if (count == fullText.Length) fullText = null;
    }
}

public class UILocalize : MonoBehaviour
{
    public string key;
}

public static class Localization
{
    // Setting it loads and selects the language, and keeps it in PlayerPrefs.
    public static string language
    {
        get { return PlayerPrefs.GetString("Language", "English"); }
        set { if (LoadAndSelect(value)) PlayerPrefs.SetString("Language", value); }
    }

    // Reads the CSV TextAsset "Localization" (first row KEY and the languages), selects the column
    // of the language and sets every live UILocalize's label to its key's value, or to the key.
    public static bool LoadAndSelect(string lang)
    {
        TextAsset asset = Resources.Load("Localization") as TextAsset;
        if (asset == null) return false;
        List<string[]> rows = ReadCsv(asset.text);
        int column = Array.IndexOf(rows[0], lang);
        if (column < 1) return false;
        Dictionary<string, string> values = rows.Skip(1).Where(row => row.Length > column).ToDictionary(row => row[0], row => row[column]);
        foreach (UILocalize localize in UnityEngine.Object.FindObjectsOfType<UILocalize>())
        {
            if (string.IsNullOrEmpty(localize.key)) continue;
            localize.GetComponent<UILabel>().text = values.TryGetValue(localize.key, out string value) ? value : localize.key;
        }
        return true;
    }

    static List<string[]> ReadCsv(string text)
    {
        List<string[]> rows = new List<string[]>();
        List<string> row = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',' || c == '\n')
            {
                row.Add(field.ToString());
                field.Clear();
                if (c == '\n') { rows.Add(row.ToArray()); row.Clear(); }
            }
            else if (c != '\r') field.Append(c);
        }
        if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); rows.Add(row.ToArray()); }
        return rows;
    }
}
