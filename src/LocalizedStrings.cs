using System;
using System.Linq;

#pragma warning disable IDE1006 // Naming Styles

public sealed class LocalizedStrings
{
    public static string GetLocalizedString(string key)
    {
        // IDS_APPNAME bypasses the table lookup and always resolves to the runtime application
        // name.
        if (key == "IDS_APPNAME")
        {
            return AppContext.GetProductName();
        }

        if (AppContext.TextTable.ContainsKey(key))
        {
            var text = AppContext.TextTable[key];
            // Placeholders are replaced in a fixed order; a substituted value that itself contains
            // a later token gets that token replaced too.
            if (text.Contains("IDS_TELEPHONE_NO"))
            {
                text = text.Replace("IDS_TELEPHONE_NO", AppContext.GetSupportPhone());
            }

            if (text.Contains("IDS_APPNAME"))
            {
                text = text.Replace("IDS_APPNAME", AppContext.GetProductName());
            }

            if (text.Contains("IDS_COMPANY_NAME"))
            {
                text = text.Replace("IDS_COMPANY_NAME", GetRawValue("IDS_COMPANY_NAME"));
            }

            if (text.Contains("IDS_SUPPORT_MAIL"))
            {
                text = text.Replace("IDS_SUPPORT_MAIL", AppContext.GetSupportMail());
            }

            if (text.Contains("IDS_OSNAME"))
            {
                // Falls back to the table's own IDS_OSNAME entry when no OS name is known; that
                // lookup throws if the key is absent.
                text = text.Replace("IDS_OSNAME", AppContext.WinInfo.OS ?? AppContext.TextTable["IDS_OSNAME"]);
            }

            return text.Trim();
        }

        System.Diagnostics.Trace.WriteLine("NOT FOUND IN DB : " + key);
        // Unknown keys return the literal "N-A" rather than null, so callers never see null here.
        return "N-A";
    }

    private static string GetRawValue(string key)
    {
        // Returns an empty string when the key is missing, so Replace inserts nothing instead of
        // throwing.
        string value = "";
        try
        {
            if (AppContext.TextTable.ContainsKey(key))
            {
                value = AppContext.TextTable[key];
            }
        }
        catch (Exception)
        {
            System.Diagnostics.Trace.WriteLine("NOT FOUND IN DB : " + key);
        }

        return value;
    }
}
