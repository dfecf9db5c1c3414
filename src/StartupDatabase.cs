using System.Collections.Generic;
using ElraRo.Base;
using ElraRo.SecBase;

/// <summary>
/// The startup-item and startup-folder name lists of the signature database (tables "tasks" and
/// "folders"), read through ScanDatabaseLoader.
/// </summary>
public sealed class StartupDatabase
{
    /// <summary>
    /// Fills data (a Dictionary&lt;int, List&lt;string&gt;&gt; keyed by table) with the names; false when they cannot be read.
    /// </summary>
    public bool ReadNames<T>(ref T data, cEnumsAll.eDatabaseUpdateTables table)
    {
        eSecScanType scanType;
        switch (table)
        {
            case cEnumsAll.eDatabaseUpdateTables.StartupTask:
                scanType = eSecScanType.Startuptasks;
                break;
            case cEnumsAll.eDatabaseUpdateTables.FolderNames:
                scanType = eSecScanType.Folders;
                break;
            default:
                return false;
        }
        List<string> names = null;
        Dictionary<int, List<string>> dictionary = data as Dictionary<int, List<string>>;
        if (dictionary == null || !new ScanDatabaseLoader().FillDataFromDb<string>(ref names, scanType, false, ""))
        {
            return false;
        }
        dictionary[(int)scanType] = names;
        return true;
    }
}
