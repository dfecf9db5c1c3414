namespace App.Dashboard
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using ElraRo.Base;
    using ElraRo.WebBase;

    public sealed partial class ViewResultViewModel2
    {
        /// <summary>
        /// The one install step of the browser extension (the web page and both result panels):
        /// the engine installs it, or opens the browser to enable it when it is disabled.
        /// </summary>
        internal static void InstallBrowserExtension(MainWindowViewModel viewModel, eBrowserType browserType, cWebItem webItem)
        {
            viewModel.ScanDataContext.WebScan.SetSingleExtensionStatus(browserType, webItem.Status, false);
        }

        /// <summary>
        /// After the install: reads the extension's state again and hides the wait message.
        /// </summary>
        internal static void RefreshBrowserExtension(MainWindowViewModel viewModel, eBrowserType browserType, cWebItem webItem)
        {
            webItem.Status = viewModel.ScanDataContext.WebScan.ApplyExtensionStatus(browserType, webItem.Status, false);
            DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(() => viewModel.SetWaitStatus(false, LocalizedStrings.GetLocalizedString("IDS_WAIT_FOR_ISSUES"))));
        }

        private sealed partial class GoToKeyContext
        {
            public bool MatchesResult(ScanResult result)
            {
                return item.Matches(result);
            }
        }

        private sealed partial class GoToFolderContext
        {
            public bool MatchesResult(ScanResult result)
            {
                return item.Matches(result);
            }
        }

        private sealed partial class RemoveResultContext
        {
            public bool MatchesResult(ScanResult result)
            {
                return item.Matches(result);
            }
        }

        private sealed partial class SecurityLoadContext
        {
            /// <summary>
            /// Files, folders, services and browser extensions: the path.
            /// </summary>
            public void AddFileRow()
            {
                Add("N", item.result.FullPath);
            }

            /// <summary>
            /// Startup entries in the registry: the key.
            /// </summary>
            public void AddStartupKeyRow()
            {
                Add(";", IssueItem.KeyText(item.result));
            }

            /// <summary>
            /// Scheduled tasks and startup folder entries: the path.
            /// </summary>
            public void AddStartupPathRow()
            {
                Add(";", item.result.FullPath);
            }

            /// <summary>
            /// Other malware traces (registry keys and values): the key.
            /// </summary>
            public void AddTraceKeyRow()
            {
                Add("w", IssueItem.KeyText(item.result));
            }

            private void Add(string icon, string detected)
            {
                CleanOptions row = CleanOptions.Create(item.result, icon, label, detected, group.results);
                row.DetectedItemCount = count.count;
                owner.lstResult.Add(row);
            }
        }

        internal sealed partial class InstallExtensionContext
        {
            internal sealed partial class InstallExtensionTask
            {
                public void Install()
                {
                    InstallBrowserExtension(owner.viewModel, owner.browserType, webItem);
                }

                public void RefreshAfterInstall(Task task)
                {
                    RefreshBrowserExtension(owner.viewModel, owner.browserType, webItem);
                }
            }
        }
    }
}
