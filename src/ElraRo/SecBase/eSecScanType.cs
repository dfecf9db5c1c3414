namespace ElraRo.SecBase
{
    public enum eSecScanType
    {
        /// <summary>
        /// Not Initializied or Not Scanned
        /// </summary>
        None = 0,

        /// <summary>
        /// Files
        /// </summary>
        [ValueAttribute("files")]
        Files,

        /// <summary>
        /// Folders
        /// </summary>
        [ValueAttribute("folders")]
        Folders,

        /// <summary>
        /// Services
        /// </summary>
        [ValueAttribute("services")]
        Services,

        /// <summary>
        /// Softwares
        /// </summary>
        [ValueAttribute("softwares")]
        Softwares,

        /// <summary>
        /// Registry Keys
        /// </summary>
        [ValueAttribute("regkeyvalues")]
        RegKeyVal,

        /// <summary>
        /// CLSID
        /// </summary>
        [ValueAttribute("clsid")]
        RegCLSID,

        /// <summary>
        /// Tasks
        /// </summary>
        [ValueAttribute("tasks")]
        Startuptasks,

        /// <summary>
        /// Chrome Extensions
        /// </summary>
        [ValueAttribute("chrmext")]
        ChromeExtensions,

        /// <summary>
        /// Chrome Files
        /// </summary>
        [ValueAttribute("chrmfiles")]
        ChromeFiles,

        /// <summary>
        /// FireFox Extensions
        /// </summary>
        [ValueAttribute("ffxext")]
        FireFoxExtensions,

        /// <summary>
        /// FireFox Files
        /// </summary>
        [ValueAttribute("ffxfiles")]
        FireFoxFiles,

        /// <summary>
        /// Internet Explorer URLS
        /// </summary>
        [ValueAttribute("ieurls")]
        IEUrls,        

        /// <summary>
        /// Remnants of Products
        /// </summary>
        [ValueAttribute("Productids")]
        Products,

        /// <summary>
        /// Registry problems (the registry scan's results; no signature table)
        /// </summary>
        Registry,

        /// <summary>
        /// The registry scan's results under their other name
        /// </summary>
        Quick = Registry,
    }
}
