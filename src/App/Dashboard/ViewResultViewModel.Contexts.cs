/*
 * Fills ViewResultViewModel's result rows and passes on match tests and extension installs. Each
 * context's MatchesResult hands the result to the item that context holds. The load contexts build
 * one IssueItem row per call through AddRow, with an icon string, the phase name and the detected
 * text. The extension install state hands off to ViewResultViewModel2's install and refresh steps,
 * so both result panels run the same steps.
 */
namespace App.Dashboard
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;
    using ElraRo.Base;

    public sealed partial class ViewResultViewModel
    {
        /// <summary>
        /// The row keeps the result's sGuid as its link back to the ScanResult. lstResult is added
        /// to directly, so callers off the UI thread go through the dispatcher first, as the path
        /// overloads below do.
        /// </summary>
        private static void AddRow(ViewResultViewModel owner, ScanResult result, string icon, string phase, string detected)
        {
            owner.lstResult.Add(new IssueItem { sGuid = result.sGuid, Icon = icon, ScanPhase = phase, DetectedItem = detected });
        }

        private sealed partial class KeyResultContext
        {
            public bool MatchesResult(ScanResult result)
            {
                return resultItem.Matches(result);
            }
        }

        private sealed partial class FolderResultContext
        {
            public bool MatchesResult(ScanResult result)
            {
                return resultItem.Matches(result);
            }
        }

        private sealed partial class ExclusionContext
        {
            public bool MatchesResult(ScanResult result)
            {
                return resultItem.Matches(result);
            }
        }

        /// <summary>
        /// The rows of ViewResultViewModel2.SecurityLoadContext, one per result.
        /// </summary>
        private sealed partial class SecurityLoadContext
        {
            public void AddFileRow()
            {
                // The file, startup and trace rows differ only in their icon string and in whether
                // the detected text is the full path or IssueItem.KeyText of the result.
                AddRow(owner, itemContext.scanResult, "N", phaseName, itemContext.scanResult.FullPath);
            }

            public void AddStartupKeyRow()
            {
                AddRow(owner, itemContext.scanResult, ";", phaseName, IssueItem.KeyText(itemContext.scanResult));
            }

            public void AddStartupPathRow()
            {
                AddRow(owner, itemContext.scanResult, ";", phaseName, itemContext.scanResult.FullPath);
            }

            public void AddTraceKeyRow()
            {
                AddRow(owner, itemContext.scanResult, "w", phaseName, IssueItem.KeyText(itemContext.scanResult));
            }
        }

        /// <summary>
        /// Privacy rows (AddPrivacyRow) and junk rows (AddJunkRow): the shell folder's size or the found file, or one
        /// row per file of a found folder (called on the worker, so added through the dispatcher).
        /// </summary>
        private sealed partial class DiskLoadContext
        {
            public void AddPrivacyRow()
            {
                // Here the detected text is not a path but a localised format filled with the
                // found size, as formatted by SizeFormatter.
                AddRow(owner, itemContext.scanResult, "\uE003", phaseName, string.Format(LocalizedStrings.GetLocalizedString("IDS_SYSTEM_JUNK_DATA_FOUND"), SizeFormatter.FormatSize(itemContext.scanResult.PrivacyFoundItem.FileSize)));
            }

            public void AddPrivacyRow(string path)
            {
                // Invoke waits at Background priority until the row is added, so one folder's file
                // rows go in the order the worker calls this.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => AddRow(owner, itemContext.scanResult, "a", phaseName, path)));
            }

            public void AddJunkRow()
            {
                AddRow(owner, itemContext.scanResult, "P", phaseName, itemContext.scanResult.JunkFoundItem.FileDetails);
            }

            public void AddJunkRow(string path)
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => AddRow(owner, itemContext.scanResult, "P", phaseName, path)));
            }
        }

        private sealed partial class BrowserExtensionContext
        {
            internal sealed partial class InstallExtensionState
            {
                public void Install()
                {
                    ViewResultViewModel2.InstallBrowserExtension(owner.scanViewModel, owner.browserType, webItem);
                }

                /// <summary>
                /// The finished install task is taken only so this fits as a continuation; the
                /// extension status is read again whatever the task's outcome.
                /// </summary>
                public void RefreshAfterInstall(Task task)
                {
                    ViewResultViewModel2.RefreshBrowserExtension(owner.scanViewModel, owner.browserType, webItem);
                }
            }
        }
    }
}
