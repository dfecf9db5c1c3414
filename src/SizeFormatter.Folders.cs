using System;
using ElraRo.Base;

/// <summary>
/// The special folders the result pages open programs from (the 32-bit system folder's regedit).
/// </summary>
public static partial class SizeFormatter
{
    public static string GetSystemX86Folder(cEnumsAll.SystemFolder folder)
    {
        return Environment.GetFolderPath(Environment.SpecialFolder.SystemX86);
    }

    public static string GetSpecialFolder(cEnumsAll.FolderType folder)
    {
        return GetSystemX86Folder((cEnumsAll.SystemFolder)folder);
    }
}

namespace ElraRo.Base
{
    public sealed partial class cEnumsAll
    {
        /// <summary>
        /// The 32-bit system folder (SysWOW64 on a 64-bit Windows), under both callers' names.
        /// </summary>
        public enum SystemFolder
        {
            SysWOW64,
            Reg32 = SysWOW64
        }

        public enum FolderType
        {
            SystemX86
        }
    }
}
