namespace App.Dashboard
{
    using System.Linq;
    using ElraRo.Base;
    using ElraRo.WebBase;

    public sealed partial class WebProtectionViewModel
    {
        private sealed partial class ScanLoadingContext
        {
            /// <summary>
            /// On the UI thread: takes the main window's view model and tells whether a scan runs.
            /// </summary>
            public void CheckScanLoading()
            {
                owner.mainViewModel = (MainWindowViewModel)MainApplication.StartupWindow.DataContext;
                isLoading = AppContext.IsScanning();
            }
        }

        private sealed partial class BrowserActionContext
        {
            /// <summary>
            /// The install the result panels run (ViewResultViewModel2).
            /// </summary>
            public void InstallForItem(cWebItem webItem)
            {
                new ViewResultViewModel2.InstallExtensionContext { browserType = BrowserType, viewModel = viewModel, extensionStatus = targetStatus }.StartInstall(webItem);
            }
        }

        private sealed partial class ResultScreenContext
        {
            /// <summary>
            /// On the UI thread: each browser card shows the scan's result for that browser, else
            /// the extension state read now; then the page's overall state.
            /// </summary>
            public void ApplyResults()
            {
                if (results == null)
                {
                    results = ((MainWindowViewModel)MainApplication.StartupWindow.DataContext).ScanDataContext.Data;
                }
                foreach (WebListItem item in items)
                {
                    ScanResult detail = results.FirstOrDefault(r => r.WebResults != null && r.WebResults.ExtensionType == item.BrowserType)
                        ?? ViewResultViewModel2.SetBrowserStatus(item.BrowserType, item.Status == eExtensionStatus.InstalledEnable || item.Status == eExtensionStatus.InstalledEnableGPO);
                    if (item.BrowserType == eBrowserType.GoogleChrome)
                    {
                        owner.WebGCResultDetail = detail;
                    }
                    else if (item.BrowserType == eBrowserType.Firefox)
                    {
                        owner.WebFFResultDetail = detail;
                    }
                    else
                    {
                        owner.WebIEResultDetail = detail;
                    }
                }
                owner.EFinalColorLevel = owner.GetFinalStatus(results);
                owner.LastScanSettings = AppContext.LastScanStore.GetScanSummary();
                owner.EFinalLevel = (ScanStates.ScanLevel)(owner.LastScanSettings.WebSecCount > 0 ? owner.LastScanSettings.WebPercent : -1);
            }
        }
    }
}
