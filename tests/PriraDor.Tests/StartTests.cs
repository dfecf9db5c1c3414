/*
 * Tests what AppContext.fdc.kuh() loads from files saved in the data folder, and the
 * single-instance guard. Each test gets a fresh data folder and settings key, and Dispose deletes
 * the folder only when a test created it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using App.Dashboard;
using ElraRo.Base;
using ElraRo.Settings;
using Xunit;

/// <summary>
/// The start: the registration state that InitializeEngine loads (AppContext.fdc) and the single
/// instance (SingleInstance&lt;T&gt;). Each test uses a data folder and settings key of its own.
/// </summary>
[Collection("AppContext")]
public class StartTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "PriraDorStart_" + Guid.NewGuid().ToString("N"));

    public StartTests()
    {
        AppContext.DataFolder = folder;
        AppContext.SettingsKey = @"Software\PriraDorTests\" + Guid.NewGuid().ToString("N");
    }

    public void Dispose()
    {
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void StoredResultsComeBackButDoNotRegister()
    {
        List<ScanResult> results = new List<ScanResult> { new ScanResult { Id = 1, sGuid = "a" }, new ScanResult { Id = 2, sGuid = "b" } };
        // Two results and a trial-clean flag are saved first, so kuh() has something to load.
        Assert.True(AppContext.Serializer.SaveToFile(results, AppContext.GetScanResultsFilePath(), true));
        cTrialCleanStats trialClean = new cTrialCleanStats();
        trialClean.SetRegistryCleaned(true);
        AppContext.LastScanStore.SaveTrialCleanStats(trialClean);

        AppContext.fdc.kuh();
        cRegModel registration = AppContext.om_cRegDetails.GetRegistration();

        // The saved results come back in order, and the trial-clean flag sets IsTrailClean, yet
        // the status stays Trial and IsFullVersion stays false.
        Assert.Equal(new[] { "a", "b" }, registration.lyt().ConvertAll(r => r.sGuid));
        Assert.True(registration.IsTrailClean);
        Assert.Equal(eRegStats.Trial, registration.kjf());
        Assert.False(AppContext.IsFullVersion);
    }

    private sealed class TestApplication : ISingleInstanceApp
    {
        /// <summary>
        /// Accepts any forwarded command line by returning true.
        /// </summary>
        public bool SignalExternalCommandLineArgs(IList<string> external_cmd)
        {
            return true;
        }
    }

    [Fact]
    public void OnlyOneCopyRunsUntilItEnds()
    {
        // A fresh id keeps this guard from meeting any other running copy.
        string id = Guid.NewGuid().ToString();

        Assert.True(SingleInstance<TestApplication>.InitializeAsFirstInstance(id));
        try
        {
            // A second launch hands its command line to the first copy and is told to end.
            Assert.False(SingleInstance<TestApplication>.InitializeAsFirstInstance(id));
        }
        finally
        {
            // Runs in finally so the guard is released even when the second assertion fails. After
            // that, the same id counts as a first instance again at 367.
            SingleInstance<TestApplication>.Cleanup();
        }
        Assert.True(SingleInstance<TestApplication>.InitializeAsFirstInstance(id));
        SingleInstance<TestApplication>.Cleanup();
    }
}
