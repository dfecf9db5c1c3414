using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElraRo.Base;
using ElraRo.Base.StartupManager;
using ElraRo.SecBase;

/// <summary>
/// The per-entry helpers that SecurityScanner's scan contexts hand to ForEach, Select, Where and All.
/// </summary>
public sealed partial class SecurityScanner
{
    /// <summary>
    /// The result of a startup item; a Run-key item's Location names its root, which goes into Root, so that
    /// Key is the key under it.
    /// </summary>
    private ScanResult StartupResult(cStartupItem item)
    {
        ScanResult result = this.ToScanResult(item);
        // Only a non-empty Key is split; otherwise Root stays as ToScanResult set it.
        if (!string.IsNullOrEmpty(result.Key))
        {
            cRegMainLight.ROOT_KEY root;
            // SplitRoot returns the path without its root; for example, a key given as
            // HKEY_CURRENT_USER\Software\X becomes Software\X, with the root in Root.
            result.Key = cRegMainLight.SplitRoot(result.Key, out root);
            result.Root = root;
        }
        return result;
    }

    private sealed partial class ServiceScanContext
    {
        /// <summary>
        /// Reports the listed service when it is installed.
        /// </summary>
        public void ScanService(string serviceName)
        {
            SecurityScanner.ServiceScanContext.ServiceScanNode node = new SecurityScanner.ServiceScanContext.ServiceScanNode();
            node.Context = this;
            node.ServiceName = serviceName;
            // Cancellation is checked for each service before the lookup, so a cancelled scan
            // stops reporting at the next entry.
            if (this.Scanner.worker.CancellationPending)
            {
                this.Scanner.worker.CancelAsync();
                return;
            }
            // itemScanning is optional; it is told every name before the lookup, whether the
            // service is found or not.
            if (this.Scanner.itemScanning != null)
            {
                this.Scanner.itemScanning(serviceName, eSecScanType.Services);
            }
            // Service names compare ignoring case; only the first match is reported, so each
            // listed name gives at most one result.
            ServiceInfo service = this.Services.FirstOrDefault((ServiceInfo s) => string.Equals(s.ServiceName, node.ServiceName, StringComparison.OrdinalIgnoreCase));
            if (service != null)
            {
                this.Scanner.AddFileResult(service.ServiceName, eSubTypes.Sec_Services, eSecScanType.Services, service.DisplayName);
            }
        }
    }

    private sealed partial class FileScanContext
    {
        internal sealed partial class FileMatchClosure
        {
            /// <summary>
            /// Path.Combine: a rooted fileName replaces BasePath entirely.
            /// </summary>
            public string FilePath(string fileName)
            {
                return Path.Combine(this.BasePath, fileName);
            }
        }
    }

    private sealed partial class StartupDbContext
    {
        public bool AddEntryItems(KeyValuePair<int, List<string>> entry)
        {
            // Always true, so a caller using All visits every entry; duplicates across entries are
            // kept.
            this.Items.AddRange(entry.Value);
            return true;
        }
    }

    private sealed partial class StartupFolderDbContext
    {
        /// <summary>
        /// Same as StartupDbContext.AddEntryItems: true for every entry, and duplicates are kept.
        /// </summary>
        public bool AddEntryItems(KeyValuePair<int, List<string>> entry)
        {
            this.Items.AddRange(entry.Value);
            return true;
        }
    }

    private sealed partial class StartupScanContext
    {
        /// <summary>
        /// Reports a startup item whose name or program file is listed.
        /// </summary>
        public void ScanStartupItem(cStartupItem item)
        {
            SecurityScanner.StartupScanContext.StartupItemClosureTwo closure = new SecurityScanner.StartupScanContext.StartupItemClosureTwo();
            closure.Context = this;
            closure.Item = item;
            // A missing list means nothing matches rather than an error.
            List<string> names = this.Scanner.StartupItemNames ?? new List<string>();
            // Both names are lowered with the current culture before lookup, and Contains compares
            // exactly, so the list must hold lower-case names.
            if (names.Contains((closure.Item.Name ?? string.Empty).ToLower()) || names.Contains((closure.Item.FileName ?? string.Empty).ToLower()))
            {
                this.Scanner.AddResult(this.Scanner.StartupResult(closure.Item), eSecScanType.Startuptasks);
            }
        }
    }

    private sealed partial class StartupFolderScanContext
    {
        /// <summary>
        /// Adds the listed folders under one base folder.
        /// </summary>
        public void AddFolders(string basePath)
        {
            SecurityScanner.StartupFolderScanContext.StartupFolderPathClosure closure = new SecurityScanner.StartupFolderScanContext.StartupFolderPathClosure();
            closure.Context = this;
            closure.Path = basePath;
            // Each folder is stored lowered, so IsInListedFolder can compare it with StartsWith
            // against a lowered path.
            this.Paths.AddRange((this.Scanner.FolderNames ?? new List<string>()).Select((string name) => System.IO.Path.Combine(closure.Path, name).ToLower()));
        }

        /// <summary>
        /// True when the startup item's program lies in one of the listed folders.
        /// </summary>
        public bool IsInListedFolder(cStartupItem item)
        {
            SecurityScanner.StartupFolderScanContext.StartupItemClosure closure = new SecurityScanner.StartupFolderScanContext.StartupItemClosure();
            closure.Context = this;
            closure.Item = item;
            // Surrounding quotes are stripped and the path is lowered to match the stored folders.
            string path = (closure.Item.Path ?? string.Empty).Trim('"').ToLower();
            // The separator is appended so only whole folder names match: c:\foo matches
            // c:\foo\x.exe but not c:\foobar\x.exe.
            return this.Paths.Any((string folder) => path.StartsWith(folder + System.IO.Path.DirectorySeparatorChar) || path.StartsWith(folder + "\\"));
        }

        public bool ReportStartupItem(cStartupItem item)
        {
            // Returns true for every item, so it reports as a side effect when used as a
            // predicate.
            this.Scanner.AddResult(this.Scanner.StartupResult(item), eSecScanType.Startuptasks);
            return true;
        }
    }

    private sealed partial class FireFoxScanContext
    {
        public void AddExtensionCandidates(string profilePath)
        {
            SecurityScanner.FireFoxScanContext.FireFoxFileClosure closure = new SecurityScanner.FireFoxScanContext.FireFoxFileClosure();
            closure.Context = this;
            closure.ProfilePath = profilePath;
            // FireFoxExtensionNames must be set before this runs; each name becomes a path under
            // the profile's extensions folder.
            this.Candidates.AddRange(this.Scanner.FireFoxExtensionNames.Select((string name) => Path.Combine(closure.ProfilePath, "extensions", name)));
        }
    }

    private sealed partial class FireFoxFilesContext
    {
        public void AddFileCandidates(string profilePath)
        {
            SecurityScanner.FireFoxFilesContext.FireFoxFileEntryClosure closure = new SecurityScanner.FireFoxFilesContext.FireFoxFileEntryClosure();
            closure.Context = this;
            closure.ProfilePath = profilePath;
            // FireFoxFileNames must be set before this runs; each name is joined straight to the
            // profile folder.
            this.Candidates.AddRange(this.Scanner.FireFoxFileNames.Select((string name) => Path.Combine(closure.ProfilePath, name)));
        }
    }

    private sealed partial class ChromeExtensionScanContext
    {
        internal sealed partial class ChromeExtensionMatchClosure
        {
            public string ExtensionPath(string extensionId)
            {
                // The listed id is used as the folder name under the profile's Extensions folder.
                return Path.Combine(this.ProfilePath, "Extensions", extensionId);
            }
        }
    }

    private sealed partial class ChromeFileScanContext
    {
        internal sealed partial class ChromeFileMatchClosure
        {
            public bool AddFileCandidate(string fileName)
            {
                // Always true, so a caller using All adds every listed name.
                this.Context.Candidates.Add(Path.Combine(this.ProfilePath, fileName));
                return true;
            }
        }
    }

    private sealed partial class InternetExplorerScanContext
    {
        internal sealed partial class IeKeyClosure
        {
            /// <summary>
            /// True for the value names that can hold a start or search page.
            /// </summary>
            public bool IsPageValueName(string valueName)
            {
                return this.Context.ValueNameRegex.IsMatch(valueName);
            }

            /// <summary>
            /// Reports a value whose text matches a listed url.
            /// </summary>
            public void ReportMatchingUrl(string valueName)
            {
                // The as string cast turns a value of another kind, such as a DWord or a string
                // array, into null, so it is skipped, the same as a missing value.
                string data = this.Key.GetValue(valueName) as string;
                if (!string.IsNullOrEmpty(data) && this.Context.UrlRegex.IsMatch(data))
                {
                    // Records the view the key was read in; only KEY_WOW64_32KEY marks the result
                    // as 32-bit.
                    this.Context.Scanner.AddResult(new ScanResult
                    {
                        Root = this.Root,
                        Key = this.SubKey,
                        Value = valueName,
                        Data = data,
                        secScanType = eSecScanType.IEUrls,
                        SubCategory = eSubTypes.Sec_IE,
                        Registry32BitView = this.Flags == RegistryFlagsHolder.RegistryFlags.KEY_WOW64_32KEY
                    }, eSecScanType.IEUrls);
                }
            }
        }
    }

    private sealed partial class FolderScanContext
    {
        internal sealed partial class FolderMatchClosure
        {
            /// <summary>
            /// Path.Combine: a rooted folderName replaces BasePath entirely.
            /// </summary>
            public string FolderPath(string folderName)
            {
                return Path.Combine(this.BasePath, folderName);
            }
        }
    }
}
