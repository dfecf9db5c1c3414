/*
 * Describes one startup entry: its names, locations, user, file, arguments, publisher details,
 * enabled and duplicate flags, safety label, and icon as a path, Base64 text and Icon object. Only
 * sGuid is set on construction; every other member keeps its default until filled in.
 */
using  System;

using System.Security.Principal;

using System.ServiceProcess;









using System.IO;

using Microsoft.Win32;



using System.Windows;

using IWshRuntimeLibrary;


using System.Drawing;



namespace ElraRo.Base.StartupManager

{
    #region [===== CLASS  =====]

    [Serializable]

    public class cStartupItem

    {

        public string sGuid { get; set; }



        public string Name { get; set; }



        public string DisplayName { get; set; }



        public string Location { get; set; }



        public string Path { get; set; }



        public string User { get; set; }



        public string DirPath { get; set; }



        public string FileName { get; set; }



        public eScanStatus ScanStatus { get; set; }



        public string Company { get; set; }



        public string Desc { get; set; }



        public eStartupType StartupType { get; set; }



        public string Args { get; set; }



        public bool ItemEnabled { get; set; }



        public string IconBase64 { get; set; }



        public string ValueName { get; set; }



        public bool isDupilcate { get; set; }



        public string DisplayIconPath { get; set; }



        public System.Drawing.Icon DisplayIcon { get; set; }



        public string sSafeUnsafe { get; set; }



        public cStartupItem()

        {

            // A 32-hex-digit GUID without hyphens gives each entry its own key. Strings stay null,
            // the bools stay false and both enums stay at their zero member.
            sGuid = Guid.NewGuid().ToString().Replace("-", "");

        }

    }

    #endregion

}
