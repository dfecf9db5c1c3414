using System;
using System.Linq;

#pragma warning disable IDE1006 // Naming Styles

public sealed class LocalizedStrings
{
    public static string GetLocalizedString(string s)
    {
        // IDS_APPNAME bypasses the table lookup and always resolves to the runtime application
        // name.
        if (s == "IDS_APPNAME")
        {
            return AppContext.GetProductName();
        }

        if (AppContext.TextTable.ContainsKey(s))
        {
            var v = AppContext.TextTable[s];
            // Placeholders are replaced in a fixed order; a substituted value that itself contains
            // a later token gets that token replaced too.
            if (v.Contains("IDS_TELEPHONE_NO"))
            {
                v = v.Replace("IDS_TELEPHONE_NO", AppContext.GetSupportPhone());
            }

            if (v.Contains("IDS_APPNAME"))
            {
                v = v.Replace("IDS_APPNAME", AppContext.GetProductName());
            }

            if (v.Contains("IDS_COMPANY_NAME"))
            {
                v = v.Replace("IDS_COMPANY_NAME", GetRawValue("IDS_COMPANY_NAME"));
            }

            if (v.Contains("IDS_SUPPORT_MAIL"))
            {
                v = v.Replace("IDS_SUPPORT_MAIL", AppContext.GetSupportMail());
            }

            if (v.Contains("IDS_OSNAME"))
            {
                // Falls back to the table's own IDS_OSNAME entry when no OS name is known; that
                // lookup throws if the key is absent.
                v = v.Replace("IDS_OSNAME", AppContext.WinInfo.OS ?? AppContext.TextTable["IDS_OSNAME"]);
            }

            return v.Trim();
        }

        System.Diagnostics.Trace.WriteLine("NOT FOUND IN DB : " + s);
        // Unknown keys return the literal "N-A" rather than null, so callers never see null here.
        return "N-A";
    }

    private static string GetRawValue(string s)
    {
        // Returns an empty string when the key is missing, so Replace inserts nothing instead of
        // throwing.
        string b = "";
        try
        {
            if (AppContext.TextTable.ContainsKey(s))
            {
                b = AppContext.TextTable[s];
            }
        }
        catch (Exception)
        {
            System.Diagnostics.Trace.WriteLine("NOT FOUND IN DB : " + s);
        }

        return b;
    }
}
