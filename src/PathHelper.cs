using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// The folders the security scan looks in, and file/folder existence.
/// </summary>
public static class PathHelper
{
    /// <summary>
    /// The base folders that listed file and folder names are looked up under (program files,
    /// application data, Windows, system, startup, user profile and temp), each once.
    /// </summary>
    public static List<string> GetBaseFolders(bool toLower)
    {
        Environment.SpecialFolder[] folders = new Environment.SpecialFolder[]
        {
            Environment.SpecialFolder.ProgramFiles,
            Environment.SpecialFolder.ProgramFilesX86,
            Environment.SpecialFolder.CommonProgramFiles,
            Environment.SpecialFolder.ApplicationData,
            Environment.SpecialFolder.LocalApplicationData,
            Environment.SpecialFolder.CommonApplicationData,
            Environment.SpecialFolder.Windows,
            Environment.SpecialFolder.System,
            Environment.SpecialFolder.SystemX86,
            Environment.SpecialFolder.Startup,
            Environment.SpecialFolder.CommonStartup,
            Environment.SpecialFolder.UserProfile
        };
        IEnumerable<string> paths = folders.Select((Environment.SpecialFolder f) => Environment.GetFolderPath(f))
            .Concat(new string[] { Path.GetTempPath() })
            .Where((string p) => !string.IsNullOrEmpty(p))
            .Select((string p) => p.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
            .Select((string p) => toLower ? p.ToLower() : p);
        return paths.Distinct(StringComparer.OrdinalIgnoreCase).ToList<string>();
    }

    /// <summary>
    /// The Firefox profile folders of the current user.
    /// </summary>
    public static List<string> GetFirefoxProfileFolders()
    {
        return SubFolders(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Mozilla", "Firefox", "Profiles"), "*");
    }

    /// <summary>
    /// The Chrome profile folders (Default, Profile N) of the current user.
    /// </summary>
    public static List<string> GetChromeProfileFolders()
    {
        string userData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Google", "Chrome", "User Data");
        return SubFolders(userData, "Default").Concat(SubFolders(userData, "Profile *")).ToList<string>();
    }

    /// <summary>
    /// True when the file exists.
    /// </summary>
    public static bool FileExists(string path)
    {
        return File.Exists(path);
    }

    /// <summary>
    /// True when the folder exists.
    /// </summary>
    public static bool FolderExists(string path)
    {
        return Directory.Exists(path);
    }

    private static List<string> SubFolders(string parent, string pattern)
    {
        return Directory.Exists(parent) ? Directory.GetDirectories(parent, pattern).ToList<string>() : new List<string>();
    }
}
