using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Looks up a text key and puts the line on this object's Text. The lines ship in the embedded
/// Localization.txt, one "key=line" each; only English lines exist.
/// </summary>
public class Localize : MonoBehaviour
{
    public static string currentLanguage = "English";
    static Dictionary<string, string> lines;

    public string LocalizeText(string key)
    {
        if (lines == null)
            Load();
        string line;
        // An unknown key shows as itself.
        if (!lines.TryGetValue(key, out line))
            line = key;
        Text text = GetComponent<Text>();
        if (text != null)
            text.text = line;
        return line;
    }

    static void Load()
    {
        lines = new Dictionary<string, string>();
        using (StreamReader reader = new StreamReader(typeof(Localize).Assembly.GetManifestResourceStream("Localization.txt")))
        {
            string row;
            while ((row = reader.ReadLine()) != null)
            {
                int eq = row.IndexOf('=');
                if (eq > 0)
                    lines[row.Substring(0, eq).Trim()] = row.Substring(eq + 1).Trim();
            }
        }
    }
}
