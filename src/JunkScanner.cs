/*
 * Finds files in a fixed table of folders and deletes the ones handed back. Setters add or remove
 * sub-types in one set; StartJunkScan walks the table in its own order, skips unchosen rows,
 * expands each folder's environment variables and lists matching files through every subfolder.
 * Found turns each file into a ScanResult, files it as junk or privacy by IsPrivacy and drops
 * excluded ones, while Results is rebuilt on every scan. CleanFoundItems deletes through
 * DeleteFile, sets Cleaned to 1 or 0 and sums the sizes of the deleted files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElraRo.Base;
using ElraRo.JunkBase;

/// <summary>
/// The junk and privacy scan (the engine's DiskScan / JunkScan): the chosen parts look for files in
/// folders taken from the environment (%TEMP%, %LOCALAPPDATA%, %APPDATA%, %windir%); each file found is a
/// ScanResult with JunkFoundItem or PrivacyFoundItem. The clean deletes them through CleanerBase's file delete.
/// </summary>
public sealed class JunkScanner : CleanerBase
{
    // Sub-type, folder, file pattern; the privacy parts are the browser and system traces.
    private static readonly Tuple<eSubTypes, string, string>[] Locations =
    {
        Tuple.Create(eSubTypes.Disk_TempFiles, @"%TEMP%", "*"),
        Tuple.Create(eSubTypes.Disk_LogFilesActivityTrace, @"%windir%\Logs", "*.log"),
        Tuple.Create(eSubTypes.Disk_WPFFont, @"%windir%\ServiceProfiles\LocalService\AppData\Local\FontCache", "*.dat"),
        Tuple.Create(eSubTypes.Disk_ThumbCache, @"%LOCALAPPDATA%\Microsoft\Windows\Explorer", "thumbcache_*.db"),
        Tuple.Create(eSubTypes.Disk_IETrace, @"%LOCALAPPDATA%\Microsoft\Windows\INetCache", "*"),
        Tuple.Create(eSubTypes.Disk_FFTrace, @"%LOCALAPPDATA%\Mozilla\Firefox\Profiles", "*"),
        Tuple.Create(eSubTypes.Disk_CGTrace, @"%LOCALAPPDATA%\Google\Chrome\User Data\Default\Cache", "*"),
        Tuple.Create(eSubTypes.Disk_System, @"%APPDATA%\Microsoft\Windows\Recent", "*.lnk")
    };

    /// <summary>
    /// Holds only sub-types from Locations, since only the eight setters below write to it; being a
    /// set, choosing a part twice keeps one entry.
    /// </summary>
    private readonly HashSet<eSubTypes> chosen = new HashSet<eSubTypes>();

    public List<ScanResult> Results = new List<ScanResult>();

    public event Action JunkPrivScanInitiated;

    public event Action<string, object> JunkPrivScanProgress;

    public event Action<ScanResult> JunkPrivItemFound;

    public event Action JunkPrivScanCompleted;

    /// <summary>
    /// Raised as the clean starts, with the number of items to delete.
    /// </summary>
    public event Action<int> JunkPrivCleanInitiated;

    /// <summary>
    /// Raised after each deleted item, with the number deleted so far and the item.
    /// </summary>
    public event Action<int, ScanResult> JunkPrivItemCleaned;

    public void SetTempFiles(bool on)
    {
        Choose(this.chosen, eSubTypes.Disk_TempFiles, on);
    }

    public void SetLogFiles(bool on)
    {
        Choose(this.chosen, eSubTypes.Disk_LogFilesActivityTrace, on);
    }

    public void SetFontCache(bool on)
    {
        Choose(this.chosen, eSubTypes.Disk_WPFFont, on);
    }

    public void SetThumbCache(bool on)
    {
        Choose(this.chosen, eSubTypes.Disk_ThumbCache, on);
    }

    public void SetIETrace(bool on)
    {
        Choose(this.chosen, eSubTypes.Disk_IETrace, on);
    }

    public void SetFirefoxTrace(bool on)
    {
        Choose(this.chosen, eSubTypes.Disk_FFTrace, on);
    }

    public void SetChromeTrace(bool on)
    {
        Choose(this.chosen, eSubTypes.Disk_CGTrace, on);
    }

    public void SetSystemFiles(bool on)
    {
        Choose(this.chosen, eSubTypes.Disk_System, on);
    }

    /// <summary>
    /// Also used by RegistryCleaner for its own section set; removing a part that is absent does
    /// nothing.
    /// </summary>
    internal static void Choose(HashSet<eSubTypes> chosen, eSubTypes part, bool on)
    {
        if (on)
        {
            chosen.Add(part);
        }
        else
        {
            chosen.Remove(part);
        }
    }

    public int CountEnabledScans()
    {
        return this.chosen.Count;
    }

    public bool AllChosen()
    {
        // True only when all eight rows are chosen, which the count can show because the set holds
        // no other value; RegistryCleaner treats false here as a quick scan.
        return this.chosen.Count == Locations.Length;
    }

    public int GetFoundCount()
    {
        // Counts results with Cleaned 0, so each file that CleanFoundItems deletes drops out of
        // the count.
        return this.Results.Count(r => r.Cleaned == 0);
    }

    public static bool IsPrivacy(eSubTypes part)
    {
        // These four are the last rows of Locations; the answer decides whether Found stores the
        // item as PrivacyFoundItem or JunkFoundItem.
        return part == eSubTypes.Disk_IETrace || part == eSubTypes.Disk_FFTrace || part == eSubTypes.Disk_CGTrace || part == eSubTypes.Disk_System;
    }

    /// <summary>
    /// Scans the chosen parts; partDone is called after each part.
    /// </summary>
    public void StartJunkScan(Action<string> partDone)
    {
        // Assigns a new list instead of calling Clear, so a list taken from Results earlier keeps
        // its contents.
        this.Results = new List<ScanResult>();
        if (this.JunkPrivScanInitiated != null)
        {
            this.JunkPrivScanInitiated();
        }
        foreach (Tuple<eSubTypes, string, string> location in Locations.Where(l => this.chosen.Contains(l.Item1)))
        {
            // When IsStopped returns true no further part starts, and JunkPrivScanCompleted is
            // still raised below.
            if (this.IsStopped(true))
            {
                break;
            }
            // For example %windir%\Logs becomes the Windows folder path followed by \Logs; an
            // unset variable stays as written, so Directory.Exists fails and the part finds
            // nothing.
            string folder = Environment.ExpandEnvironmentVariables(location.Item2).Replace('\\', Path.DirectorySeparatorChar);
            if (this.JunkPrivScanProgress != null)
            {
                this.JunkPrivScanProgress(folder, location.Item1);
            }
            // One failure, such as a subfolder that cannot be read, ends this part only: files
            // found before it stay in Results, the error is logged and partDone still runs.
            try
            {
                if (Directory.Exists(folder))
                {
                    foreach (string file in Directory.EnumerateFiles(folder, location.Item3, SearchOption.AllDirectories))
                    {
                        if (this.IsStopped(true))
                        {
                            break;
                        }
                        this.Found(location.Item1, new FileInfo(file));
                    }
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("JunkScanner|" + folder, ex);
            }
            partDone(folder);
        }
        if (this.JunkPrivScanCompleted != null)
        {
            this.JunkPrivScanCompleted();
        }
    }

    private void Found(eSubTypes part, FileInfo file)
    {
        // Each file becomes one item whose size is its length in bytes at scan time; the clean
        // later adds this size to the freed total.
        DiskFoundItem item = new DiskFoundItem { PathType = ePathType.File, FileDetails = file.FullName, FileSize = file.Length, TotalItem = 1 };
        ScanResult result = new ScanResult { SubCategory = part, Directory = file.DirectoryName, FileName = file.Name, DisplayName = file.Name };
        if (IsPrivacy(part))
        {
            result.PrivacyFoundItem = item;
        }
        else
        {
            result.JunkFoundItem = item;
        }
        // The exclusion rules see the complete result with its item attached; an excluded file is
        // neither kept nor reported.
        if (AppContext.Exclusions.IsExcluded(result))
        {
            return;
        }
        this.Results.Add(result);
        if (this.JunkPrivItemFound != null)
        {
            this.JunkPrivItemFound(result);
        }
    }

    /// <summary>
    /// Deletes the found files, telling the start and each deleted file; returns the bytes freed.
    /// </summary>
    public long CleanFoundItems(IEnumerable<ScanResult> items)
    {
        long freed = 0;
        int removed = 0;
        if (this.JunkPrivCleanInitiated != null)
        {
            this.JunkPrivCleanInitiated(items.Count());
        }
        foreach (ScanResult item in items)
        {
            if (this.IsStopped(true))
            {
                break;
            }
            // Found always sets one of the two, so for results of this scanner found is not null.
            DiskFoundItem found = item.JunkFoundItem ?? item.PrivacyFoundItem;
            // Cleaned is 1 or 0, so the sum adds a size only on success: a deleted 4096-byte file
            // adds 4096 and a failed one adds 0.
            item.Cleaned = this.DeleteFile(item, false) ? 1 : 0;
            freed += item.Cleaned * found.FileSize;
            removed += item.Cleaned;
            if (item.Cleaned == 1 && this.JunkPrivItemCleaned != null)
            {
                // removed counts successes only, so the event sees 1, 2, 3 across deleted files,
                // while failed ones raise nothing.
                this.JunkPrivItemCleaned(removed, item);
            }
        }
        return freed;
    }
}
