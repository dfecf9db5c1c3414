namespace App.Dashboard
{
    using System.Collections.Generic;
    using System.Linq;
    using ElraRo.WebBase;

    /// <summary>
    /// A browser card of the web protection page.
    /// </summary>
    public sealed class WebListItem : BrowserExtension
    {
    }

    /// <summary>
    /// The browsers' extension states, read through the web engine (WebScanner).
    /// </summary>
    public sealed class WebResultsProvider
    {
        public List<WebListItem> GetItems()
        {
            WebScanner scanner = new WebScanner();
            return new[] { eBrowserType.GoogleChrome, eBrowserType.Firefox, eBrowserType.InternetExplorer }
                .Select(t => new WebListItem { BrowserType = t, Status = scanner.GetSingleExtensionStatus(t) }).ToList();
        }
    }

    /// <summary>
    /// The browsers in which the program's extension is installed and enabled.
    /// </summary>
    public sealed class ThreatAnalyzer
    {
        public List<BrowserExtension> GetEnabledExtensions()
        {
            return new WebResultsProvider().GetItems().Where(i => i.Status == eExtensionStatus.InstalledEnable || i.Status == eExtensionStatus.InstalledEnableGPO).ToList<BrowserExtension>();
        }
    }
}
