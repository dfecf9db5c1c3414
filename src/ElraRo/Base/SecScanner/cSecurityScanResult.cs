/*
 * Holds one security-scan finding together with its service, registry, startup and browser
 * details. The constructor gives each result a fresh identifier and pre-fills a generic
 * potentially-unwanted-application name, category and description. A result whose detection
 * supplies nothing more therefore still shows as that generic finding. All four nested detail
 * objects are created up front, so callers can set their members without null checks. Each type in
 * the file is marked [Serializable], which runtime serialization of the whole result object graph
 * needs.
 */
using System;


using ElraRo.Base.StartupManager;



namespace ElraRo.Base.SecScanner

{
    [Serializable]

    public class cSecurityScanResult

    {

        public string sGuid { get; set; }



        public cEnumsAll.eScanType oScanType { get; set; }

        public cEnumsAll.eScanSection oScanSection { get; set; }

        public cEnumsAll.eDatabaseUpdateTables oSubScanSection { get; set; }

        public cEnumsAll.eScanItemType oScanItemType { get; set; }



        public eBaseSections oBaseSections { get; set; }

        public ElraRo.SecBase.eSecScanType oSecScanType { get; set; }

        public eSubTypes oSubTypes { get; set; }



        public eStartupType StartupType { get; set; }



        public string sMalwareName { get; set; }

        public string sMalwareCategory { get; set; }

        public string sMalwareCategoryDescription { get; set; }

        public int ThreatLevel { get; set; }

        public string sDisplayLocation { get; set; }

        public string sItemLocation { get; set; }

        public string sItemMd5 { get; set; }



        public cBrowserSettings oBrowserSettings { get; set; }

        public cStartupItem oStartupItem { get; set; }

        public cRegistryItem oRegistryItem { get; set; }

        public cServiceItem oServiceItem { get; set; }



        public bool IsCompressFile { get; set; }

        public int nMalwareId { get; set; }



        public cSecurityScanResult()

        {

            // Removing the hyphens leaves the GUID's 32 hex digits, a new value for every
            // instance.
            sGuid = Guid.NewGuid().ToString().Replace("-", "");

            // Each Unknown is member 0, so these four assignments match the field defaults and
            // make the starting state explicit.
            oScanType = cEnumsAll.eScanType.Unknown;

            oScanSection = cEnumsAll.eScanSection.Unknown;

            oSubScanSection = cEnumsAll.eDatabaseUpdateTables.Unknown;

            oScanItemType = cEnumsAll.eScanItemType.Unknown;



            sMalwareCategory = "PUA";

            sMalwareCategoryDescription = "A PUA (potentially unwanted application) is a program that may be unwanted PUAs includes,\u00A0adware (malware).";

            sMalwareName = "PUA.Generic";

            // These two start empty rather than null. sDisplayLocation stays null, and
            // ThreatLevel, nMalwareId and IsCompressFile keep their zero or false defaults.
            sItemLocation = "";

            sItemMd5 = "";



            oStartupItem = new cStartupItem();

            oRegistryItem = new cRegistryItem();

            oServiceItem = new cServiceItem();



            oBrowserSettings = new cBrowserSettings();

        }

    }



    [Serializable]

    public class cServiceItem

    {

        public string sServiceFilePath { get; set; }

        public string sServiceName { get; set; }

        /// <summary>
        /// Both strings start empty rather than null.
        /// </summary>
        public cServiceItem()

        {

            sServiceFilePath = "";

            sServiceName = "";

        }

    }

    /// <summary>
    /// Serializable so a cSecurityScanResult holding this object can be serialized.
    /// </summary>
    [Serializable]
    public class cRegistryItem
    {
    }

    [Serializable]
    public class cBrowserSettings
    {
    }
}
