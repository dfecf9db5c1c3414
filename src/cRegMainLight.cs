using System;
using Microsoft.Win32;

/// <summary>
/// Light registry access by root and key path, on Microsoft.Win32.Registry.
/// </summary>
public class cRegMainLight
{
    public enum ROOT_KEY
    {
        HKEY_CLASSES_ROOT,
        HKEY_CURRENT_USER,
        HKEY_LOCAL_MACHINE
    }

    public enum WindowShowMode
    {
        FirstItem,
        ShowNormal
    }

    public enum OpenMode
    {
        e_Reg_Default_OpenKeyDisp
    }

    /// <summary>
    /// Root from its name, long ("HKEY_CURRENT_USER") or short ("HKCU").
    /// </summary>
    public static ROOT_KEY ParseRoot(string root)
    {
        switch (root.Trim().ToUpperInvariant())
        {
            case "HKEY_CLASSES_ROOT":
            case "HKCR":
                return ROOT_KEY.HKEY_CLASSES_ROOT;
            case "HKEY_CURRENT_USER":
            case "HKCU":
                return ROOT_KEY.HKEY_CURRENT_USER;
            case "HKEY_LOCAL_MACHINE":
            case "HKLM":
                return ROOT_KEY.HKEY_LOCAL_MACHINE;
        }
        throw new ArgumentException("Unknown registry root: " + root);
    }

    /// <summary>
    /// The key under the root of a root-qualified key ("HKEY_CURRENT_USER\Software\..."), and its root.
    /// </summary>
    public static string SplitRoot(string path, out ROOT_KEY root)
    {
        int split = path.IndexOf('\\');
        root = ParseRoot(path.Substring(0, split));
        return path.Substring(split + 1);
    }

    private static RegistryKey Open(ROOT_KEY root, string key, bool writable)
    {
        return AppContext.Utilities.OpenRootKey(root).OpenSubKey(key, writable);
    }

    /// <summary>
    /// True when the key exists.
    /// </summary>
    public bool KeyExists(ROOT_KEY root, string key)
    {
        using (RegistryKey registryKey = Open(root, key, false))
        {
            return registryKey != null;
        }
    }

    /// <summary>
    /// True when the key holds the named value.
    /// </summary>
    public bool ValueExists(ROOT_KEY root, string key, string value)
    {
        using (RegistryKey registryKey = Open(root, key, false))
        {
            return registryKey != null && registryKey.GetValue(value) != null;
        }
    }

    /// <summary>
    /// True when the key exists and has subkeys.
    /// </summary>
    public bool hasSubKeys(ROOT_KEY root, string key)
    {
        using (RegistryKey registryKey = Open(root, key, false))
        {
            return registryKey != null && registryKey.SubKeyCount > 0;
        }
    }

    /// <summary>
    /// The value as text; empty when the key or the value is missing.
    /// </summary>
    public string getRegValueStr(ROOT_KEY root, string key, string value)
    {
        using (RegistryKey registryKey = Open(root, key, false))
        {
            object data = (registryKey == null) ? null : registryKey.GetValue(value);
            return (data == null) ? string.Empty : data.ToString();
        }
    }

    /// <summary>
    /// Deletes the key with all its subkeys; false when it is missing or cannot be deleted.
    /// </summary>
    public bool RemoveKeyTree(ROOT_KEY root, string key)
    {
        try
        {
            AppContext.Utilities.OpenRootKey(root).DeleteSubKeyTree(key);
            return true;
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("cRegMainLight|RemoveKeyTree", ex);
            return false;
        }
    }

    /// <summary>
    /// Deletes one value; false when the key or the value is missing.
    /// </summary>
    public bool removeStringValue(ROOT_KEY root, string key, string value)
    {
        try
        {
            using (RegistryKey registryKey = Open(root, key, true))
            {
                if (registryKey == null || registryKey.GetValue(value) == null)
                {
                    return false;
                }
                registryKey.DeleteValue(value);
                return true;
            }
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("cRegMainLight|removeStringValue", ex);
            return false;
        }
    }

    /// <summary>
    /// Writes a string value, creating the key when needed.
    /// </summary>
    public bool setStringValue(ROOT_KEY root, string key, string name, string data)
    {
        try
        {
            using (RegistryKey registryKey = AppContext.Utilities.OpenRootKey(root).CreateSubKey(key))
            {
                registryKey.SetValue(name, data ?? string.Empty, RegistryValueKind.String);
                return true;
            }
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("cRegMainLight|setStringValue", ex);
            return false;
        }
    }

    public bool OpenWithShell(string path, WindowShowMode mode)
    {
        return this.OpenWithShell(path, OpenMode.e_Reg_Default_OpenKeyDisp);
    }

    /// <summary>
    /// Opens a program, folder or document through the shell.
    /// </summary>
    public bool OpenWithShell(string path, OpenMode mode)
    {
        return AppContext.Utilities.StartProcess(path);
    }

    /// <summary>
    /// Sets the key that regedit shows when it opens next.
    /// </summary>
    public bool SetLastKey(string keyPath)
    {
        try
        {
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Applets\Regedit"))
            {
                registryKey.SetValue("LastKey", keyPath);
                return true;
            }
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("cRegMainLight|SetLastKey", ex);
            return false;
        }
    }
}
