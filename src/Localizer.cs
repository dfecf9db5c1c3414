using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The UI text table (AppContext.TextTable): the IDS_* texts of the current language, read from the plain
/// "KEY=Text" file Languages/&lt;code&gt;.txt shipped beside the program. Lookups go through LocalizedStrings.
/// </summary>
public sealed class Localizer
{
    private static Dictionary<string, string> table;

    /// <summary>
    /// The folder of the shipped language files.
    /// </summary>
    public static string LanguageFolder
    {
        get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages"); }
    }

    public static IDictionary<string, string> Table
    {
        get
        {
            if (table == null)
            {
                new Localizer().Load();
            }
            return table;
        }
    }

    public static string GetLocalizedString(string key)
    {
        return LocalizedStrings.GetLocalizedString(key);
    }

    /// <summary>
    /// Loads the table of the current language, English when that language has no file.
    /// </summary>
    public void Load()
    {
        string file = Path.Combine(LanguageFolder, AppContext.Settings.LanguageCode + ".txt");
        table = ReadTable(File.Exists(file) ? file : Path.Combine(LanguageFolder, "en.txt"));
    }

    /// <summary>
    /// Reads a "KEY=Text" file ('#' lines are comments); empty when the file is missing or unreadable.
    /// </summary>
    public static Dictionary<string, string> ReadTable(string path)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        try
        {
            foreach (string line in File.ReadAllLines(path))
            {
                int split = line.IndexOf('=');
                if (split > 0 && !line.StartsWith("#"))
                {
                    result[line.Substring(0, split).Trim()] = line.Substring(split + 1);
                }
            }
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("Localizer|ReadTable|" + path, ex);
        }
        return result;
    }
}
