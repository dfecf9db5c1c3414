namespace ElraRo.JunkBase
{
    /// <summary>
    /// Path Type for computing the path
    /// </summary>
    // 计算路径类型路径
    public enum ePathType : int
    {
        /// <summary>
        /// Shell Folder (%shellrecent%). %shellrecent% contains actual recent documents/folders
        /// </summary>
        //壳文件夹 （ % shellrecent % ） 。 % shellrecent % 包含实际最近的文档  /  文件夹
        ShellFolder = 0 ,

        /// <summary>
        /// File (AppData.cab)
        /// </summary>
        //文件 （ AppData.cab ）
        File ,

        /// <summary>
        /// Files starts with (*puf files)
        /// </summary>
        //开始的文件 （ * puf 文件）
        FileStartsWith ,

        /// <summary>
        /// Folder (Recent)
        /// </summary>
        //文件夹 （ 最近的 ）
        Folder ,

        /// <summary>
        /// Registry (HKCU\Software\Microsoft\Windows\Currentversion\Explorer\MountPoints\ */ShellNew)
        /// </summary>
        //注册 （ HKCU \ 软件 \ 微软的  \  Windows \  Currentversion \  浏览器 \  挂载点  \ * / ShellNew ）
        Registry ,


        /// <summary>
        /// Sqlite database (recenthistory.smartuirh)
        /// </summary>
        //壳数据库 （ recenthistory.smartuirh ）
        Sqlite
    }
}
