using System;
using System.Drawing;
using System.Reflection;

/// <summary>
/// The program's own icon, as drawn on the menu header.
/// </summary>
public static class ProgramIcon
{
    public static Icon Extract()
    {
        try
        {
            return Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location) ?? SystemIcons.Application;
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("ProgramIcon|Extract|", ex);
            return SystemIcons.Application;
        }
    }
}
