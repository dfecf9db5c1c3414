using System;
using System.IO;

/// <summary>
/// Removes a broken shortcut file found by the registry scan (REG_RESULT_TYPE.FileSystemShortcuts).
/// RegistrySectionCleaner calls the same operation as fileManager.cce; the security clean's file
/// removal (CleanerBase.cce) hands on to it too.
/// </summary>
public sealed class ShortcutHelper
{
    public static bool TryRemoveLink(string folder, string fileName)
    {
        try
        {
            string path = Path.Combine(folder, fileName);
            if (!File.Exists(path))
                return false;
            File.SetAttributes(path, FileAttributes.Normal);
            File.Delete(path);
            return !File.Exists(path);
        }
        catch (Exception ex)
        {
            AppContext.fda.emu("ShortcutHelper|TryRemoveLink|", ex);
            return false;
        }
    }

    public bool cce(string folder, string fileName)
    {
        return TryRemoveLink(folder, fileName);
    }
}
