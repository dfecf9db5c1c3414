/*
 * Declares an order-details record and a container of enumerations used by the scan, clean,
 * purchase and window-navigation code. cCdnOrderParam is a plain mutable record: each property
 * reads and writes one private field with no checks, so values stay exactly as callers set them.
 * cEnumsAll only nests enums, and many members carry Description, Value or ActionText attributes
 * holding short codes, file names or strings beginning with IDS_. That attribute data can only be
 * reached through reflection on the enum field, not from the integer value. Several enums fix
 * their numbers explicitly, so any stored or cast integer depends on those numbers rather than on
 * member order.
 */
using System;

using System.ComponentModel;

using System.Diagnostics;

using System.IO;

using System.IO.Compression;

using System.Management;

using System.Reflection;


using System.Security;

using System.Security.AccessControl;

using System.Security.Cryptography;

using System.Security.Permissions;

using System.Security.Principal;

using System.ServiceProcess;


using System.Windows;

using System.Windows.Controls;





using Microsoft.Win32;


using System.Net.NetworkInformation;






namespace ElraRo.Base

{
    #region [===== CLASS  =====]

    /// <summary>
    /// Declarative demand for the FullTrust permission set on the whole class; under code access
    /// security, a caller without full trust gets a SecurityException when it uses the class.
    /// </summary>
    [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]

    public sealed class cCdnOrderParam

    {

        #region [=== GLOBAL VARIABLE ===]

        /// <summary>
        /// The constructor assigns nothing, so every string field starts as null.
        /// </summary>
        private string machineId;

        private string orderId;

        private string gatewayName;

        private string ipAdress;

        /// <summary>
        /// Starts as DateTime.MinValue, the default for DateTime, until OrderDate is set.
        /// </summary>
        private DateTime orderDate;

        private string productName;

        private string username;

        private string email;



        #endregion



        #region [=== PROPERTY ===]

        /// <summary>
        /// No setter in this class validates input, so null, empty or badly formatted values are
        /// stored as given.
        /// </summary>
        public string MachineId

        {

            get

            {

                return machineId;

            }

            set

            {

                machineId = value;

            }

        }





        public string OrderId

        {

            get

            {

                return orderId;

            }

            set

            {

                orderId = value;

            }

        }



        public string GatewayName

        {

            get

            {

                return gatewayName;

            }

            set

            {

                gatewayName = value;

            }

        }



        public string IpAdress

        {

            get

            {

                return ipAdress;

            }

            set

            {

                ipAdress = value;

            }

        }



        public DateTime OrderDate

        {

            get

            {

                return orderDate;

            }

            set

            {

                orderDate = value;

            }

        }



        public string ProductName

        {

            get

            {

                return productName;

            }

            set

            {

                productName = value;

            }

        }





        public string Username

        {

            get

            {

                return username;

            }

            set

            {

                username = value;

            }

        }





        public string Email

        {

            get

            {

                return email;

            }

            set

            {

                email = value;

            }

        }







        #endregion



        #region [=== CONSTRUCTOR ===]

        /// <summary>
        /// Empty on purpose. A new instance has null strings and OrderDate at DateTime.MinValue
        /// until each property is assigned.
        /// </summary>
        public cCdnOrderParam()

        {

        }

        #endregion

    }



    public sealed partial class cEnumsAll

    {

        /// <summary>
        /// Numbers are explicit and have gaps (23, 24, 29, 30, 33 …), so each member keeps its
        /// integer if members are reordered. For most members, Description holds a short lowercase
        /// language code.
        /// </summary>
        public enum Language

        {

            [Description("")]

            Chinese_PRC = 23,



            [Description("")]

            Chinese_Hong_Kong_SAR = 24,



            [Description("da")]

            Danish = 29,



            [Description("nl")]

            Dutch_Standard = 30,



            [Description("en")]

            English = 33,



            [Description("fi")]

            Finnish = 47,



            [Description("fr")]

            French_Standard = 48,



            [Description("de")]

            German_Standard = 54,



            [Description("it")]

            Italian_Standard = 66,



            [Description("ja")]

            Japanese = 68,



            [Description("ko")]

            Korean = 69,



            /// <summary>
            /// The only member with no Description attribute, so reflection finds none for it.
            /// </summary>
            Norwegian_Nynorsk = 76,



            [Description("no")]

            Norwegian_Bokmal = 77,



            [Description("pl")]

            Polish = 78,



            [Description("pt")]

            Portuguese_Portugal = 79,



            [Description("")]

            Portuguese_Brazil = 80,



            [Description("ru")]

            Russian = 84,



            [Description("es")]

            Spanish_Spain = 92,



            [Description("sv")]

            Swedish = 112,



            /// <summary>
            /// The only Description with a region suffix after a hyphen.
            /// </summary>
            [Description("sv-fi")]

            Swedish_Finland = 113

        }



        /// <summary>
        /// X64 is 0, so an unset field of this type reads as X64, not Unknown.
        /// </summary>
        public enum ProcessorArchitecture

        {

            X64 = 0,

            X86 = 1,

            Unknown = 2

        }



        /// <summary>
        /// Each member's Value attribute holds a short code string; the numbers 0–24 are explicit
        /// and consecutive.
        /// </summary>
        public enum NagSource

        {

            [Value("none")]

            None = 0,

            /// <summary>
            /// Alias with the same value 0 as None, so a comparison or cast cannot tell the two
            /// names apart.
            /// </summary>
            Unknown = None,



            [Value("tnstup")]

            From_StartupNag = 1,



            [Value("tnrcybn")]

            From_RecycleBinNag = 2,



            [Value("")]

            From_AppCrashNag = 3,



            [Value("cunow")]

            From_CenterUpgradeNow = 4,



            [Value("cunowinfo")]

            From_CenterUpgradeNowInfo = 5,



            [Value("")]

            From_TrayNotifierJunk = 6,



            [Value("tnmalwr")]

            From_TrayNotifierMalware = 7,



            [Value("")]

            From_TrayNotifierNormal = 8,



            [Value("tnupgrd")]

            From_TrayNotifierUpgraded = 9,



            [Value("tndisng")]

            From_TrayNotifierDiscountNag = 10,



            [Value("")]

            From_TrayNotifierDayRemainingNag = 11,



            [Value("tnpping")]

            From_TrayNotifierPPINag = 12,



            [Value("cppping")]

            From_CenterPPINag = 13,



            [Value("rstwin")]

            From_ResultWindow = 14,



            [Value("")]

            From_MainWindow = 15,



            [Value("")]

            From_MainWindowSlider = 16,



            [Value("")]

            From_ActivateWindow = 17,



            [Value("")]

            From_PlanWindow = 18,



            [Value("")]

            From_PaddlePlanWindow = 19,



            [Value("")]

            From_OneTimeFreeKeyRequest = 20,



            [Value("")]

            From_OneTimeFreeKeyReady = 21,



            [Value("ovswin")]

            From_OverviewUpgardeNow = 22,



            [Value("mwinci")]

            From_MainWindowCartIcon = 23,



            [Value("unlokng")]

            From_SystemUnlockNag = 24

        }



        /// <summary>
        /// Tiles 1–4 share the ActionText IDS_FIX_NOW and pair header and description keys numbered
        /// like the member, e.g. DiskSpeedup = 2 uses IDS_HEADER2 and IDS_TIP_DESC2. Attribute
        /// order on a member does not affect reading them.
        /// </summary>
        public enum OverviewTile

        {

            [Description("IDS_NONE")]

            [ActionText("IDS_NONE")]

            [Value("IDS_NONE")]

            None = 0,



            [Value("IDS_HEADER1")]

            [Description("IDS_TIP_DESC1")]

            [ActionText("IDS_FIX_NOW")]

            MalwareProtection = 1,



            [Value("IDS_HEADER2")]

            [Description("IDS_TIP_DESC2")]

            [ActionText("IDS_FIX_NOW")]

            DiskSpeedup = 2,



            [ActionText("IDS_FIX_NOW")]

            [Value("IDS_HEADER3")]

            [Description("IDS_TIP_DESC3")]

            SystemBoost = 3,



            [ActionText("IDS_FIX_NOW")]

            [Value("IDS_HEADER4")]

            [Description("IDS_TIP_DESC4")]

            WebProtection = 4

        }



        /// <summary>
        /// Values are powers of two so they combine bitwise: Security | SystemSpeedup = 1 | 4 = 5,
        /// and (5 &amp; DiskSpeedup) == 0 shows DiskSpeedup is not included.
        /// </summary>
        [FlagsAttribute]

        public enum ScanCategories

        {

            [Value("IDS_NONE")]

            None = 0,



            [Value("IDS_HEADER1")]

            Security = 1,



            [Value("IDS_HEADER2")]

            DiskSpeedup = 2,



            [Value("IDS_HEADER3")]

            SystemSpeedup = 4,



            [Value("IDS_HEADER4")]

            WebProtection = 8,



            /// <summary>
            /// 15 = 1 | 2 | 4 | 8, every single category set. Its Value repeats the None key rather
            /// than a header of its own.
            /// </summary>
            [Value("IDS_NONE")]

            All = 15,

        }



        /// <summary>
        /// Explicit values 0–9 with no gaps.
        /// </summary>
        public enum RepairItemType

        {

            None = 0,

            WindowsHostFile = 1,

            BrowserStartPage = 2,

            StartupItem = 3,

            ApplicationEventLog = 4,

            RecycleBinItem = 5,

            SystemMonitorEvent = 6,

            StartupEntry = 7,

            StartupToaster = 8,

            ScheduledToaster = 9

        }



        public enum PopupContent

        {

            None = 0,

            ShowPhoneTab = 1,

            ShowActivateNow = 2,

            ShowRegisteredStatus = 3,

            ShowRecommended = 4,

            ShowWebOffer = 5,

            Tipoftheday = 6

        }



        /// <summary>
        /// The trailing comma after DeleteKey is legal C# and adds no member.
        /// </summary>
        public enum eActionToPerform

        {

            Unknown = 0,

            AddValue = 1,

            UpdateValue = 2,

            DeleteValue = 3,

            DeleteKey = 4,

        }



        /// <summary>
        /// Implicit values 0–3, so an unset field reads as NotScanned. Value keys run
        /// IDS_OVERVIEWHEAD1 to 3 in member order.
        /// </summary>
        public enum eCleanStatus

        {

            [Value("IDS_NOTSCANNED_TITLE")]

            NotScanned,



            [Value("IDS_OVERVIEWHEAD1")]

            CompletePending,



            [Value("IDS_OVERVIEWHEAD2")]

            NoTracesFound,



            [Value("IDS_OVERVIEWHEAD3")]

            CleanComplete

        }



        /// <summary>
        /// Keys extend IDS_OVERVIEWHEAD1, the key of eCleanStatus.CompletePending, with a rating
        /// suffix. Poor is 0 and so is the default.
        /// </summary>
        public enum eCompletePending

        {

            [Value("IDS_OVERVIEWHEAD1_POOR")]

            Poor,



            [Value("IDS_OVERVIEWHEAD1_FAIR")]

            Fair,



            [Value("IDS_OVERVIEWHEAD1_GOOD")]

            Good

        }



        /// <summary>
        /// Unknown is 0, the default for an unset field.
        /// </summary>
        public enum eScanType

        {

            [Value("")]

            Unknown,



            [Value("IDS_QUICK_SCAN")]

            QuickScan,



            [Value("IDS_DEEP_SCAN")]

            DeepScan,



            [Value("IDS_CUSTOM_SCAN")]

            CustomScan

        }



        /// <summary>
        /// These Value keys are the same strings that eDatabaseUpdateTables uses as Description, so
        /// a table can be matched to its section by comparing the two attributes.
        /// </summary>
        public enum eScanSection

        {



            [Value("")]

            Unknown,



            [Value("IDS_FILES_FOLDER_COOKIES_THREATS")]

            FileFolderCookies,



            [Value("IDS_SYSTEM_MEMORY")]

            SystemMemory,



            [Value("IDS_REGISTRY_THREATS")]

            RegistryThreat,



            [Value("IDS_STARTUP_THREATS")]

            StartupThreat,

            [Value("IDS_WINDOW_SETTING")]

            InvalidWindowSetting,



            [Value("IDS_BROWSER_SECURITY")]

            BrowserSecurity

        }



        /// <summary>
        /// Unknown (0) and DatabaseDetail (1) carry no attributes. Each member after them pairs a
        /// .bin file name in Value with a section key in Description. For example, CLSID, Registry
        /// and RegistrySetting all map to IDS_REGISTRY_THREATS, the key of
        /// eScanSection.RegistryThreat.
        /// </summary>
        public enum eDatabaseUpdateTables

        {

            Unknown,



            DatabaseDetail,



            [Description("")]

            [Value("MalwareDetails.bin")]

            MalwareDetails,



            [Description("IDS_REGISTRY_THREATS")]

            [Value("CLSID.bin")]

            CLSID,



            [Description("IDS_REGISTRY_THREATS")]

            [Value("Registry.bin")]

            Registry,





            [Description("IDS_REGISTRY_THREATS")]

            [Value("RegistrySetting.bin")]

            RegistrySetting,





            [Description("IDS_FILES_FOLDER_COOKIES_THREATS")]

            [Value("Md5Hash.bin")]

            Md5Hash,





            [Description("IDS_BROWSER_SECURITY")]

            [Value("Plugins.bin")]

            Plugins,



            [Description("IDS_BROWSER_SECURITY")]

            [Value("ChromeFiles.bin")]

            ChromeFiles,





            [Description("IDS_BROWSER_SECURITY")]

            [Value("ChromeExtentions.bin")]

            ChromeExtentions,





            [Description("IDS_BROWSER_SECURITY")]

            [Value("FirefoxFiles.bin")]

            FirefoxFiles,





            [Description("IDS_BROWSER_SECURITY")]

            [Value("FirefoxExtentions.bin")]

            FirefoxExtentions,



            [Description("IDS_BROWSER_SECURITY")]

            [Value("URLS.bin")]

            URLS,





            [Description("IDS_BROWSER_SECURITY")]

            [Value("IEExtension.bin")]

            IEExtension,





            [Description("IDS_SYSTEM_MEMORY")]

            [Value("Services.bin")]

            Services,





            [Description("IDS_STARTUP_THREATS")]

            [Value("StartupTask.bin")]

            StartupTask,





            [Description("IDS_FILES_FOLDER_COOKIES_THREATS")]

            [Value("FolderNames.bin")]

            FolderNames,





            [Description("IDS_FILES_FOLDER_COOKIES_THREATS")]

            [Value("FoldersPath.bin")]

            FoldersPath,





            [Description("IDS_FILES_FOLDER_COOKIES_THREATS")]

            [Value("FileNames.bin")]

            FileNames,





            [Description("IDS_FILES_FOLDER_COOKIES_THREATS")]

            [Value("FilesPath.bin")]

            FilesPath,



            [Description("IDS_BROWSER_SECURITY")]

            [Value("Browsers.bin")]

            Browsers,



            [Description("")]

            [Value("SafeData.bin")]

            SafeData,



            [Description("IDS_SYSTEM_MEMORY")]

            [Value("Process.bin")]

            Process,



            [Description("IDS_SYSTEM_MEMORY")]

            [Value("")]

            WindowSettings,



            [Description("IDS_BROWSER_SECURITY")]

            [Value("IESearch.bin")]

            IESearch,



            [Description("IDS_BROWSER_SECURITY")]

            [Value("ChromeSearch.bin")]

            ChromeSearch,



            [Description("IDS_BROWSER_SECURITY")]

            [Value("FirefoxSearch.bin")]

            FirefoxSearch,





            /// <summary>
            /// ProductIds and SoftwaresEntry use Description keys that no eScanSection member has,
            /// so matching on that key finds no section for them.
            /// </summary>
            [Description("IDS_PRODUCT_IDS")]

            [Value("ProductIds.bin")]

            ProductIds,



            [Description("IDS_SOFTWARES_ENTRY")]

            [Value("SoftwaresEntry.bin")]

            SoftwaresEntry

        }



        /// <summary>
        /// Implicit values 0–7; Unknown is the default.
        /// </summary>
        public enum eScanItemType

        {

            Unknown,

            File,

            Folder,

            Registry,

            Startup,

            Services,

            BrowserSettings,

            BrowserSearch

        }



        /// <summary>
        /// Implicit values 0–4; Unknown is the default.
        /// </summary>
        public enum eSystmeRestartType

        {

            Unknown,

            NoAction,

            LogOff,

            Restart,

            RestartInternetExplorer

        }



        /// <summary>
        /// Numbering is mixed: Unknown to Finish are 0–4, and after the explicit 7 each name counts
        /// on by one (Help 8, ToolBox 20, BuyNow 28, WinG 37, ShowCart 48). Trial_Finish is then
        /// pinned to 50, so 5, 6 and 49 are unused.
        /// </summary>
        public enum WindowPage

        {

            Unknown,

            Overview,

            Scan,

            ScanResult,

            Finish,

            /// <summary>
            /// Explicit 7 skips 5 and 6 and restarts the implicit count from here.
            /// </summary>
            ActivateNow = 7,

            Help,

            MessageDialog,

            Settings,

            FeedBack,

            EnterLicense,

            CheckForUpdate,

            TechnicalSuport,

            FAQs,

            WebSite,

            AboutUs,

            Cleaning,

            ViewIssuess,

            ToolBox,

            StartupManager,

            TbSummary,

            TbMalware,

            TbSystem,

            TbDisk,

            TbWeb,

            BuyNowSlider,

            BuyNow,

            AddExclusion,

            CloseNag,

            TrialNag,

            PurchaseNag,

            TrialFinish,

            OverviewWithPurchaseNag,

            WebProtection,

            FinishWithPlan,

            /// <summary>
            /// WinG through Tutorial are 37–44.
            /// </summary>
            WinG, //Activation tutorial

            MalwareProtection,//Activation tutorial

            DiskSpeedup,//Activation tutorial

            SystemBoost,//Activation tutorial

            WebProtection_Tutorial, //Activation tutorial

            StartupManager_Tutorial, //Activation tutorial

            GetGoing, //Activation tutorial

            Tutorial, //Activation tutorial       

            PsychicReadings,

            LoveAstro,

            LoveHoro,

            ShowCart,

            /// <summary>
            /// Pinned to 50, separate from TrialFinish, which counts to 33.
            /// </summary>
            Trial_Finish = 50



        }



        /// <summary>
        /// Numbers restart at Skip = 0, so WinG is 1 here but 37 in WindowPage. Converting between
        /// the two enums has to go by name, not by integer.
        /// </summary>
        public enum TutorialStep

        {

            Skip,

            WinG, //Activation tutorial

            MalwareProtection,//Activation tutorial

            DiskSpeedup,//Activation tutorial

            SystemBoost,//Activation tutorial

            WebProtection_Tutorial, //Activation tutorial

            StartupManager_Tutorial, //Activation tutorial

            GetGoing, //Activation tutorial

            Tutorial, //Activation tutorial

            StartScan //Activation tutorial

        }



        /// <summary>
        /// None is 0, the default for an unset field.
        /// </summary>
        public enum PurchaseScreen

        {

            None,

            PlanScreen,

            PaddleScreen,

            ThankYouScreen

        }



    }



    #endregion

}
