/*
 * Checks that SecurityScanner's security scan reports listed folders and registry entries, and
 * that its clean removes the registry entries it found. The constructor points
 * AppContext.DataFolder at a fresh temp folder and switches off the registry-reading scans. Each
 * test then builds a signature database with CreateDatabase, enables only the scan it checks and
 * calls Scan before reading scanner.Results. Dispose removes the test's registry key and temp
 * folder. CreateDatabase is internal static so ServicesTests can reuse it.
 */
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using ElraRo.Base;
using ElraRo.SecBase;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The security scan and clean through SecurityScanner's own entry points, with a signature
/// database made from the shipped schema, a temp data folder and a registry key of the test's own.
/// </summary>
public sealed class SecurityScannerTests : IDisposable
{
    private readonly string folder;
    /// <summary>
    /// The GUID gives every test instance its own key under HKEY_CURRENT_USER, so entries written
    /// by one test are never matched by another.
    /// </summary>
    private readonly string keyPath = @"Software\PriraDorTests\" + Guid.NewGuid().ToString("N");
    private readonly SecurityScanner scanner = new SecurityScanner();

    public SecurityScannerTests()
    {
        // xUnit builds a new instance for each test, so every test gets its own GUID-named folder,
        // which Dispose deletes with its contents.
        this.folder = Path.Combine(Path.GetTempPath(), "PriraDorTests" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(this.folder);
        AppContext.DataFolder = this.folder;
        // Only the scans a test turns on run; the others would read the machine's own registry.
        this.scanner.SetRegKeyValuesEnabled(false);
        this.scanner.SetRegClsidsEnabled(false);
        this.scanner.SetStartupTasksEnabled(false);
        this.scanner.SetProductsEnabled(false);
    }

    public void Dispose()
    {
        // Passing false means no exception when a test never created the key, as in the folder
        // test.
        Registry.CurrentUser.DeleteSubKeyTree(this.keyPath, false);
        Directory.Delete(this.folder, true);
    }

    /// <summary>
    /// Deletes any existing database file, runs the shipped Signatures.sql script, stores version
    /// as the one DatabaseDetail row, then inserts each row string into column d of table. For
    /// example, (7, "folders", Listed("full"), Listed("empty")) gives version 7 and two folder
    /// rows. With no rows only the version is stored.
    /// </summary>
    internal static void CreateDatabase(int version, string table, params string[] rows)
    {
        File.Delete(AppContext.GetSignaturesDbPath());
        string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "Signatures.sql"));
        using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + AppContext.GetSignaturesDbPath()))
        {
            connection.Open();
            new SQLiteCommand(schema, connection).ExecuteNonQuery();
            SQLiteCommand detail = new SQLiteCommand("INSERT INTO DatabaseDetail VALUES (@v)", connection);
            detail.Parameters.AddWithValue("@v", version);
            detail.ExecuteNonQuery();
            foreach (string row in rows)
            {
                SQLiteCommand insert = new SQLiteCommand("INSERT INTO " + table + " (d) VALUES (@d)", connection);
                insert.Parameters.AddWithValue("@d", row);
                insert.ExecuteNonQuery();
            }
        }
    }

    private void Scan()
    {
        // The worker is never started, and the results are read as soon as this returns, so the
        // tests expect StartSecurityScan to finish the whole scan before returning.
        BackgroundWorker worker = new BackgroundWorker { WorkerSupportsCancellation = true };
        this.scanner.StartSecurityScan(ref worker);
    }

    // A listed name relative to the temp folder, which is one of the scan's base folders.
    private string Listed(string name)
    {
        // Keeps only the folder's last segment, so Listed("full") gives
        // "PriraDorTests<guid>\full".
        return Path.Combine(Path.GetFileName(this.folder), name);
    }

    [Fact]
    public void FolderScanFindsListedFolderHoldingFilesOnly()
    {
        Directory.CreateDirectory(Path.Combine(this.folder, "full"));
        File.WriteAllText(Path.Combine(this.folder, "full", "a.dll"), "x");
        Directory.CreateDirectory(Path.Combine(this.folder, "empty"));
        CreateDatabase(7, "folders", Listed("full"), Listed("empty"));
        this.scanner.SetFoldersEnabled(true);

        this.Scan();

        // Only "full" is reported because "empty" holds no files, and FullPath comes back as the
        // absolute folder path.
        ScanResult result = Assert.Single(this.scanner.Results);
        Assert.Equal(eSecScanType.Folders, result.secScanType);
        Assert.Equal(Path.Combine(this.folder, "full"), result.FullPath);
    }

    [Fact]
    public void RegistryScanFindsKeyAndValueAndCleanRemovesThem()
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(this.keyPath + @"\Bad"))
        {
            key.SetValue("keep", "1");
        }
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(this.keyPath + @"\Host"))
        {
            key.SetValue("bad", "1");
            key.SetValue("good", "1");
            key.SetValue("gone", "1");
        }
        // A row is either "root\key", which lists a whole key, or "root\key|value", which lists
        // one value. Of these five rows, Bad, Host|bad and Host|gone exist while Host|absent and
        // Absent do not, which gives the three results asserted below.
        CreateDatabase(7, "regkeyvalues",
            @"HKEY_CURRENT_USER\" + this.keyPath + @"\Bad",
            @"HKEY_CURRENT_USER\" + this.keyPath + @"\Host|bad",
            @"HKEY_CURRENT_USER\" + this.keyPath + @"\Host|gone",
            @"HKEY_CURRENT_USER\" + this.keyPath + @"\Host|absent",
            @"HKEY_CURRENT_USER\" + this.keyPath + @"\Absent");
        this.scanner.SetRegKeyValuesEnabled(true);

        this.Scan();

        Assert.Equal(3, this.scanner.Results.Count);
        Assert.All(this.scanner.Results, r => Assert.Equal(cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER, r.Root));
        // A whole-key match carries no value name.
        Assert.Contains(this.scanner.Results, r => r.Key == this.keyPath + @"\Bad" && string.IsNullOrEmpty(r.Value));
        Assert.Contains(this.scanner.Results, r => r.Key == this.keyPath + @"\Host" && r.Value == "bad");

        // A found value that is gone before the clean cannot be removed, and stays found.
        using (RegistryKey host = Registry.CurrentUser.OpenSubKey(this.keyPath + @"\Host", true))
        {
            // Removing "gone" here makes one of the three found entries impossible to clean.
            host.DeleteValue("gone");
        }
        int count = 0;
        this.scanner.CleanFoundMalwares(this.scanner.Results, ref count);
        // One entry stays found: "gone". Bad is deleted together with its "keep" value, and only
        // "good" remains under Host.
        Assert.Equal(1, this.scanner.GetFoundCount());
        Assert.Null(Registry.CurrentUser.OpenSubKey(this.keyPath + @"\Bad"));
        using (RegistryKey host = Registry.CurrentUser.OpenSubKey(this.keyPath + @"\Host"))
        {
            Assert.Equal(new[] { "good" }, host.GetValueNames());
        }
    }

}
