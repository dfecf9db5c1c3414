using System;
using Microsoft.Win32;

/// <summary>
/// The program's one settings store: named values under HKCU\AppContext.SettingsKey. Every settings
/// name of AppContext and AppLogger (GetRegistryValue, SetRegistryValue, SetConfigValue, GetSetting,
/// GetKeyValue, ReadSetting, WriteSetting, ...) hands on to Get/Set here.
/// </summary>
public sealed class RegistrySettingsStore
{
    private System.Collections.Generic.Dictionary<string, string> defaults;

    /// <summary>
    /// The shipped defaults (Defaults.txt beside the program) of the string settings such as the URLs.
    /// </summary>
    public string Default(string name)
    {
        if (defaults == null)
        {
            defaults = Localizer.ReadTable(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Defaults.txt"));
        }
        string value;
        return defaults.TryGetValue(name, out value) ? value : "";
    }

    /// <summary>
    /// A string setting, or its shipped default.
    /// </summary>
    public string GetString(string name)
    {
        return Get(name, Default(name));
    }

    public void SetNextReminder(DateTime when)
    {
        Set("reminder", when.ToString("o"), RegistryValueKind.String);
    }

    /// <summary>
    /// The stored value converted to T, or def when the value is missing or does not convert.
    /// </summary>
    public T Get<T>(string name, T def)
    {
        try
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(AppContext.SettingsKey, false))
            {
                object value = key == null ? null : key.GetValue(name);
                if (value == null)
                {
                    return def;
                }
                Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                if (type.IsEnum)
                {
                    return (T)(value is string ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, value));
                }
                if (type == typeof(bool) && value is string)
                {
                    string storedText = (string)value;
                    return (T)(object)(storedText == "1" || storedText.Equals("true", StringComparison.OrdinalIgnoreCase));
                }
                return (T)Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("RegistrySettingsStore|Get|" + name, ex);
            return def;
        }
    }

    /// <summary>
    /// The stored value; for a string setting with nothing stored, its shipped default.
    /// </summary>
    public T Get<T>(string name)
    {
        return typeof(T) == typeof(string) ? (T)(object)GetString(name) : Get(name, default(T));
    }

    public bool Set<T>(string name, T value, RegistryValueKind kind)
    {
        try
        {
            object data = value;
            switch (kind)
            {
                case RegistryValueKind.DWord:
                    data = Convert.ToInt32(value);
                    break;
                case RegistryValueKind.QWord:
                    data = Convert.ToInt64(value);
                    break;
                case RegistryValueKind.String:
                case RegistryValueKind.ExpandString:
                    data = value == null ? "" : value.ToString();
                    break;
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AppContext.SettingsKey))
            {
                key.SetValue(name, data, kind);
            }
            return true;
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("RegistrySettingsStore|Set|" + name, ex);
            return false;
        }
    }
}
