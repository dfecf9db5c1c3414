using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reads a parameter file of "[section]" headers followed by "key=value" lines.
/// </summary>
public sealed class ParamSectionReader
{
    private readonly string[] lines;

    public ParamSectionReader(string path)
    {
        lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
    }

    public List<string> GetSections()
    {
        List<string> sections = new List<string>();
        foreach (string line in lines)
        {
            string text = line.Trim();
            if (text.StartsWith("[") && text.EndsWith("]"))
            {
                sections.Add(text.Substring(1, text.Length - 2));
            }
        }
        return sections;
    }

    /// <summary>
    /// The key/value pairs of one section, in file order; a key may come more than once.
    /// </summary>
    public List<KeyValuePair<string, string>> GetSectionPairs(string section)
    {
        List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
        bool inSection = false;
        foreach (string line in lines)
        {
            string text = line.Trim();
            if (text.StartsWith("[") && text.EndsWith("]"))
            {
                inSection = text.Substring(1, text.Length - 2) == section;
            }
            else if (inSection && text.IndexOf('=') > 0)
            {
                int split = text.IndexOf('=');
                pairs.Add(new KeyValuePair<string, string>(text.Substring(0, split).Trim(), text.Substring(split + 1).Trim()));
            }
        }
        return pairs;
    }
}
