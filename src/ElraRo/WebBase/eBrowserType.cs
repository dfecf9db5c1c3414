/*
 * Identifies a browser, with Unknown as 0 and InternetExplorer 1 to GoogleChrome 3, each known
 * browser carrying an icon key and a display-name key.
 */
namespace ElraRo.WebBase
{
    public enum eBrowserType : int
    {       
        /// <summary>
        /// Unknown Browser
        /// </summary>
        Unknown = 0,

        [ValueAttribute("InternetExplorerIco")]
        [EnumSchemaFile("IDS_INTERNET_EXPLORER")]

        InternetExplorer,

        [ValueAttribute("FirefoxIco")]        
        [EnumSchemaFile("IDS_MOZILLA_FIREFOX")]

        Firefox,

        [ValueAttribute("GoogleChromeIco")]
        [EnumSchemaFile("IDS_GOOGLE_CHROME")]        

        GoogleChrome,
    }   
}
