#region USING DIRECTIVES

//COMPANY NAMESPACES

using System;
using System.ComponentModel;
using System.Security;
using System.Security.Cryptography;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.ServiceProcess;

using Microsoft.Win32;


//USER NAMESPACES

#endregion

namespace ElraRo.Base
{
    public enum eBaseSections : int
    {
        /// <summary>
        /// Cleaning In Progress...
        /// </summary>
        // 清理进度...
        [ValueAttribute("IDS_CLEAN_PRE")]
        [DescriptionAttribute("IDS_CLEAN_PRE")]
        None = 0,

        /// <summary>
        /// Files And Folders Protection
        /// </summary>
        // 文件和文件夹保护
        [DescriptionAttribute("IDS_SECURITY_DESC1")]
        [ValueAttribute("IDS_SECURITY_SUBTITLE1")]
        Security_Filefolder = 1,

        /// <summary>
        /// Web Browser Protection
        /// </summary>
        // 网页浏览器保护
        [DescriptionAttribute("IDS_SECURITY_DESC2")]
        [ValueAttribute("IDS_SECURITY_SUBTITLE2")]
        Security_Browsers = 2,

        /// <summary>
        /// Registry Protection
        /// </summary>
        // 注册表保护
        [ValueAttribute("IDS_SECURITY_SUBTITLE3")]
        [DescriptionAttribute("IDS_SECURITY_DESC3")]
        Security_Registry = 3,

        /// <summary>
        /// Startup Items Protection
        /// </summary>
        // 启动项保护
        [DescriptionAttribute("IDS_SECURITY_DESC4")]
        [ValueAttribute("IDS_SECURITY_SUBTITLE4")]
        Security_Startup = 4,

        /// <summary>
        /// Service Protection
        /// </summary>
        // 服务保护
        [ValueAttribute("IDS_SECURITY_SUBTITLE5")]
        [DescriptionAttribute("IDS_SECURITY_DESC5")]
        Security_Services = 5,

        /// <summary>
        /// System Optimization
        /// </summary>
        // 系统优化
        [DescriptionAttribute("IDS_SYSTEM_ERR_DESC")]
        [ValueAttribute("IDS_SYSTEM_ERR_TITLE")]
        Reg_System = 6,

        /// <summary>
        /// Error-prone Software Log Records
        /// </summary>
        // 易错软件日志记录
        [ValueAttribute("IDS_SOFT_ERR_TITLE")]
        [DescriptionAttribute("IDS_SOFT_ERR_DESC")]
        Reg_Software_FileHistory = 7,

        /// <summary>
        /// Startup Fixes
        /// </summary>
        // 启动修复
        [ValueAttribute("IDS_STARTUP_ERR_TITLE")]
        [DescriptionAttribute("IDS_STARTUP_ERR_DESC")]
        Reg_Start_uninstall = 8,

        /// <summary>
        /// Privacy Cleaner
        /// </summary>
        // 隐私清洗工具
        [DescriptionAttribute("IDS_DISK_DESC1")]
        [ValueAttribute("IDS_DISK_SUBTITLE1")]	
        Disk_Privacy_Cleaner = 9,

        /// <summary>
        /// Junk Cleaner
        /// </summary>
        // 垃圾回收器
        [DescriptionAttribute("IDS_DISK_DESC2")]
        [ValueAttribute("IDS_DISK_SUBTITLE2")]
        Disk_Junk_Cleaner = 10,

        /// <summary>
        /// Add-on Eliminator
        /// </summary>
        // 插件消除器
        [ValueAttribute("IDS_WEB_SUBTITLE1")]
        [DescriptionAttribute("IDS_WEB_DESC1")]
        Web_Protection_Addn = 11,

        /// <summary>
        /// Firewall
        /// </summary>
        // 防火墙
        [ValueAttribute("IDS_WEB_SUBTITLE2")]
        [DescriptionAttribute("IDS_WEB_DESC1")]
        Web_Protection_Firewall = 12,
    }
    


    /// <summary>
    /// Software Registration status type
    /// </summary>
    //软件注册状态类型
    public enum eRegStats : int
    {
        /// <summary>
        /// type Trial
        /// </summary>
        //试用
        [ValueAttribute("IDS_TRIAL_VERSION")]
        Trial = 1,

        /// <summary>
        /// Registered
        /// </summary>
        //已注册
        [ValueAttribute("IDS_REGISTERD")]
        Registered = 2,

        /// <summary>
        /// Trial Expired
        /// </summary>
        //试用过期
        [ValueAttribute("IDS_TRIALEXPIRED")]
        TrialExpired = 3,

        /// <summary>
        /// Subscription Expired
        /// </summary>
        //退订期满
        [ValueAttribute("IDS_SUBSCRIPTIONEXPIRED")]
        SubscriptionExpired = 4,
    }

    /// <summary>
    /// Section sub Types
    /// </summary>
    //各部门分类子类型
    public enum eSubTypes : int
    {
        /// <summary>
        /// No type specified
        /// </summary>
        [DescriptionAttribute("")]
        [ValueAttribute("IDS_SUBCAT_CONTROL")]
        None = 0,

        /// <summary>
        /// ActiveX Controls
        /// </summary>
        //活动服务器控件
        [ValueAttribute("IDS_SUBCAT_CONTROL")]
        [DescriptionAttribute("W")]
        Control = 1,

        /// <summary>
        /// Fonts (Detects Incompatible fonts, Corrupted fonts, Unnecessary fonts)
        /// </summary>
        //字体
        [ValueAttribute("IDS_SUBCAT_FONT")]
        [DescriptionAttribute("X")]
        Font = 2,

        /// <summary>
        /// Help Files/References
        /// </summary>
        //帮助文件/参考资料
        [ValueAttribute("IDS_SUBCAT_HELP")]
        [DescriptionAttribute("o")]
        Help = 3,

        /// <summary>
        /// Shared Dlls
        /// </summary>
        //Shared Dlls
        [ValueAttribute("IDS_SUBCAT_SHARED")]
        [DescriptionAttribute("Y")]
        Shared = 4,

        /// <summary>
        /// Virtual Devices
        /// </summary>
        //虚拟装置
        [ValueAttribute("IDS_SUBCAT_VDF")]
        [DescriptionAttribute("Z")]
        VirtualDev = 5,

        /// <summary>
        /// Deep Scan
        /// </summary>
        //深层扫描
        [ValueAttribute("IDS_SUBCAT_DEEPSCAN")]
        [DescriptionAttribute("&")]
        DeepScan = 6,


        /// <summary>
        /// Current User Repositry
        /// </summary>
        //当前使用者储藏
        [ValueAttribute("IDS_SUBCAT_USERSOFT")]
        [DescriptionAttribute("0")]
        CurrentUser = 7,

        // Registry classes root (the classes-root exclusion list)
        ClassesRoot = 37,

        /// <summary>
        /// File Type Mappings, Software Locations
        /// </summary>
        //文件类型映射， 软件位置
        [ValueAttribute("IDS_SUBCAT_SYSSOFT")]
        [DescriptionAttribute("1")]
        FileType_SoftwarePath = 8,

        /// <summary>
        /// Startup Items
        /// </summary>
        //启动项
        [ValueAttribute("IDS_SUBCAT_STARTUP")]
        [DescriptionAttribute("T")]
        Startup = 9,

        /// <summary>
        /// Program Shortcuts, Recent Documents List
        /// </summary>
        //程序快捷方式， 最近编辑的文档清单
        [ValueAttribute("IDS_SUBCAT_HIST_STU")]
        [DescriptionAttribute("2")]
        StartMenu_Shortcuts = 10,

        /// <summary>
        /// Uninstall Invalid Softwares
        /// </summary>
        //卸载无效软件
        [ValueAttribute("IDS_SUBCAT_UNINS")]
        [DescriptionAttribute("V")]
        Uninstall = 11,

        /// <summary>
        /// MRU Invalid Entries
        /// Most recently used
        /// </summary>
        //自适应不可用项目
        //最近用

        [ValueAttribute("IDS_SUBCAT_MRU")]
        [DescriptionAttribute("3")]
        MRU = 12,

        /// <summary>
        /// Sound Start
        /// </summary>
        //声音开始
        [ValueAttribute("IDS_SUBCAT_SOUND")]
        [DescriptionAttribute("U")]
        SoundStart = 13,

        /// <summary>
        /// File And Folders
        /// </summary>
        // 文件和文件夹
        [ValueAttribute("IDS_SECSCAT_FILEDIR")]
        [DescriptionAttribute("N")]
        Sec_File_Folders = 14,


        /// <summary>
        /// Services
        /// </summary>
        // 服务
        [ValueAttribute("IDS_SECSCAT_SERVICES")]
        [DescriptionAttribute("O")]
        Sec_Services = 15,

        /// <summary>
        /// Startup Items
        /// </summary>
        // 启动项
        [ValueAttribute("IDS_SECSCAT_STU")]
        [DescriptionAttribute("D")]
        Sec_Startup = 16,

        /// <summary>
        /// Softwares
        /// </summary>
        // 软件
        [ValueAttribute("IDS_SECSCAT_SOFT")]
        [DescriptionAttribute("P")]
        Sec_Softwares = 17,

        /// <summary>
        /// Registry
        /// </summary>
        // 注册表
        [ValueAttribute("IDS_SECSCAT_REG")]
        [DescriptionAttribute("t")]
        Sec_Registry = 18,

        /// <summary>
        /// Internet Explorer
        /// </summary>
        // Internet Explorer
        [ValueAttribute("IDS_SECSCAT_IE")]
        [DescriptionAttribute("Q")]
        Sec_IE = 19,

        /// <summary>
        /// Mozilla Firefox
        /// </summary>
        //火狐浏览
        [ValueAttribute("IDS_SECSCAT_FF")]
        [DescriptionAttribute("R")]
        Sec_FF = 20,

        /// <summary>
        /// GC/OP
        /// </summary>
        //GC/OP
        [ValueAttribute("IDS_SECSCAT_GC")]
        [DescriptionAttribute("S")]
        Sec_GC = 21,

        [ValueAttribute("IDS_SECURITY_SUBTITLE2")]
        [DescriptionAttribute("IDS_SECURITY_DESC2")]
        Sec_Browser = 22,

        /// <summary>
        /// Internet Explorer
        /// </summary>
        //Iternet Explorer
        [ValueAttribute("IDS_PRIV_IETRACE")]
        [DescriptionAttribute("Q")]
        Disk_IETrace = 23,

        /// <summary>
        /// Mozilla Firefox
        /// </summary>
        // 火狐浏览
        [ValueAttribute( "IDS_PRIV_FFTRACE")]
        [DescriptionAttribute("R")]
        Disk_FFTrace = 24,

        /// <summary>
        /// Google Chrome
        /// </summary>
        // Google Chrome
        [ValueAttribute("IDS_PRIV_CGTRACE")]
        [DescriptionAttribute("S")]
        Disk_CGTrace = 25,

        /// <summary>
        /// System
        /// </summary>
        // 系统
        [ValueAttribute( "IDS_PRIV_STTRACE")]
        [DescriptionAttribute("9")]
        Disk_System = 26,


        /// <summary>
        /// Temporary Files
        /// </summary>
        // 临时文件
        [ValueAttribute("IDS_JUNK_HEAD1")]
        [DescriptionAttribute("ჩ")]
        Disk_TempFiles = 27,

        /// <summary>
        /// Prefetch, Recents, Registry Backups, Tool Tip Temp
        /// </summary>
        // 预取 , 最近 , 注册表备份 , 工具提示临
        [ValueAttribute( "IDS_JUNK_HEAD2")]
        [DescriptionAttribute("ዹ")]
        Disk_OldPrefetch = 28,

        /// <summary>
        /// Event Viewer, Log Files, Microsoft Office, Address History, IIS Log
        /// </summary>
        //事件漂移镜 , 日志文件 , 微软办公 , 地址历史 , IIS 日志
        [ValueAttribute("IDS_JUNK_HEAD3")]
        [DescriptionAttribute("Ỗ")]
        Disk_LogFilesActivityTrace = 29,

        /// <summary>
        /// WPF Font Cache
        /// </summary>
        // WPF字体缓存
        [ValueAttribute("IDS_JUNK_HEAD4")]
        [DescriptionAttribute("►")]
        Disk_WPFFont = 30,

        /// <summary>
        /// Report And Debug Log
        /// </summary>
        // 调试日志报告
        [ValueAttribute( "IDS_JUNK_HEAD5")]
        [DescriptionAttribute("ไ")]
        Disk_RLogFiles = 31,

        /// <summary>
        /// Thumbaniles Cache
        /// </summary>
        // 缩略图缓存
        [ValueAttribute("IDS_JUNK_HEAD6")]
        [DescriptionAttribute("ಎ")]
        Disk_ThumbCache = 32,

        /// <summary>
        /// Internet Explorer
        /// </summary>
        // Internet Explorer
        [ValueAttribute("IDS_WEB_HEAD1")]
        [DescriptionAttribute("Q")]
        Web_AddonIE = 33,

        /// <summary>
        /// Mozilla Firefox
        /// </summary>
        // 火狐浏览
        [ValueAttribute("IDS_WEB_HEAD3")]
        [DescriptionAttribute("R")]
        Web_AddonFF = 34,

        /// <summary>
        /// GC/OP
        /// </summary>
        //GC/OP
        [ValueAttribute("IDS_WEB_HEAD2")]
        [DescriptionAttribute("S")]
        Web_AddonGC = 35,

        /// <summary>
        /// Firewall
        /// </summary>
        //防火墙
        [ValueAttribute("IDS_WEB_HEAD4")]
        [DescriptionAttribute("H")]
        Web_Firewall = 36,

        // A browser add-on found by the web scan
        Web_Addons = 38,
    }

    /// <summary>
    /// Section main Types
    /// </summary>
    //部门主要类型
    public enum eSuperSections : int
    {
        /// <summary>
        /// Preparing Cleaning Status Not Specified Others
        /// </summary>
        // 准备清理状态 【未指定】 其他
        [DescriptionAttribute("IDS_CLEAN_PRE")]
        [ValueAttribute("IDS_CLEAN_PRE")]
        None = 0,

        /// <summary>
        /// Security
        /// </summary>
        // 安全
        [DescriptionAttribute("IDS_SECURITY_DESC")]
        [ValueAttribute("IDS_SECURITY_TITLE")]
        Security = 1,

        /// <summary>
        /// Disk Speedup
        /// </summary>
        //硬盘加速
        [ValueAttribute("IDS_HEADER2")]
        [DescriptionAttribute("IDS_SOFT_ERR_DESC")]
        DiskSpeedup = 2,

        /// <summary>
        /// System Speedup
        /// </summary>
        //系统加速 
        [DescriptionAttribute("IDS_SYSTEM_ERR_DESC")]
        [ValueAttribute("IDS_HEADER1")]
        SystemSpeedup = 3,

        /// <summary>
        /// Web Protection
        /// </summary>
        //网页保护
        [ValueAttribute("IDS_WEB_TITLE")]
        [DescriptionAttribute("IDS_WEB_DESC1")]
        WebProtection = 4,
    }
}
