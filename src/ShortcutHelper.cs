using ElraRo.Base;

/// <summary>
/// Removes a broken shortcut file found by the registry scan (REG_RESULT_TYPE.FileSystemShortcuts)
/// through the engine's file delete (CleanerBase). RegistrySectionCleaner calls the same operation
/// as fileManager.RemoveLink.
/// </summary>
public sealed class ShortcutHelper
{
    public static bool TryRemoveLink(string folder, string fileName)
    {
        return new CleanerBase().DeleteFile(new ScanResult { Directory = folder, FileName = fileName }, false);
    }

    public bool RemoveLink(string folder, string fileName)
    {
        return TryRemoveLink(folder, fileName);
    }
}
