using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElraRo.Base;
using ElraRo.Settings;
using Microsoft.Win32;

/// <summary>
/// The program's settings object (AppContext.Settings, also AppLogger.Settings):
/// the languages read from Languages/Languages.txt and the chosen one, kept in the settings store;
/// its last-scan members hand on to the last-scan store.
/// </summary>
public sealed class ProgramSettings
{
    private List<ScanEntry> languages;
    private ScanEntry currentLanguage;

    public List<ScanEntry> Languages
    {
        get
        {
            if (languages == null)
            {
                languages = new List<ScanEntry>();
                foreach (string line in ReadLines(Path.Combine(Localizer.LanguageFolder, "Languages.txt")))
                {
                    string[] parts = line.Split('|');
                    cEnumsAll.Language language;
                    if (parts.Length == 3 && !line.StartsWith("#") && Enum.TryParse(parts[2], out language))
                    {
                        languages.Add(new ScanEntry { Code = parts[0], FullName = parts[1], Language = language });
                    }
                }
            }
            return languages;
        }
    }

    /// <summary>
    /// The chosen language's code (setting "lang"), English by default.
    /// </summary>
    public string LanguageCode
    {
        get { return AppContext.GetSetting("lang", "en"); }
        set { AppContext.SetRegistryValue("lang", value, RegistryValueKind.String); }
    }

    public ScanEntry CurrentLanguage
    {
        get
        {
            return currentLanguage ?? Languages.FirstOrDefault(l => l.Code == LanguageCode)
                ?? new ScanEntry { Code = "en", FullName = "English", Language = cEnumsAll.Language.English };
        }
        set { currentLanguage = value; }
    }

    public LanguageItem Language
    {
        get
        {
            ScanEntry entry = CurrentLanguage;
            return new LanguageItem { LanguageId = (int)entry.Language, Lang = entry.Code, DisplayName = entry.FullName };
        }
    }

    /// <summary>
    /// Stores the current language and reloads the text table.
    /// </summary>
    public void Save()
    {
        if (currentLanguage != null)
        {
            LanguageCode = currentLanguage.Code;
        }
        new Localizer().Load();
    }

    private List<Scan_Type_Results> scanTypes;

    /// <summary>
    /// The scan types the settings dialog chose (ScanTypes.xml); null until chosen.
    /// </summary>
    public List<Scan_Type_Results> GetScanTypes()
    {
        if (scanTypes == null && File.Exists(ScanTypesPath))
        {
            scanTypes = AppContext.Serializer.Deserialize<Scan_Type_Results>(ScanTypesPath).ToList();
        }
        return scanTypes;
    }

    public void SetScanTypes(List<Scan_Type_Results> types)
    {
        scanTypes = types;
        AppContext.Serializer.SaveToFile(types, ScanTypesPath, true);
    }

    private static string ScanTypesPath { get { return Path.Combine(AppContext.DataFolder, "ScanTypes.xml"); } }

    public cLastScanSettings GetLastScanSettings()
    {
        return AppContext.LastScanStore.LoadLastScanSettings();
    }

    public cTrialCleanStats GetTrialCleanConfigStats()
    {
        return AppContext.LastScanStore.ktv();
    }

    private static string[] ReadLines(string path)
    {
        try
        {
            return File.ReadAllLines(path);
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("ProgramSettings|ReadLines|" + path, ex);
            return new string[0];
        }
    }
}
