namespace ElraRo.Base.StartupManager
{
    public enum eScanStatus : int
    {
        /// <summary>
        /// Not Scanned
        /// </summary>
        //未扫描
        [ValueAttribute("IDS_NOT_SCANNED")]
        None = -1,
        /// <summary>
        /// Not Scanned
        /// </summary>
        //未扫描
        [ValueAttribute("IDS_NOT_SCANNED")]
        NotScanned = 0,

        /// <summary>
        /// Safe
        /// </summary>
        //安全
        [ValueAttribute("IDS_SAFE")]
        Clean = 1,

        /// <summary>
        /// Not Safe
        /// </summary>
        //不安全
        [ValueAttribute("IDS_UNSAFE")]
        Infected = 2,
    }

    public enum eStartupType : int
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Task Schedule
        /// </summary>
        //任务时间表
        [ValueAttribute("IDS_STP_TASK")]
        TaskSchedule,

        /// <summary>
        /// Registry
        /// </summary>
        //注册表
        [ValueAttribute("IDS_STP_REG")]
        RegistryDefault_64_32_view,

        /// <summary>
        /// Registry
        /// </summary>
        //注册表
        [ValueAttribute("IDS_STP_REG")]
        Registry32View,

        /// <summary>
        /// Startup Folder
        /// </summary>
        //启动目录
        [ValueAttribute("IDS_STP_STARTUP")]
        StartupFolder,
    }
}
