using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Dashboard;
using ElraRo.Settings;
using Xunit;

/// <summary>
/// The dashboard's rules that need no WPF type: the result levels, the overview's counts from the saved last scan, the tray
/// notifier's countdown and the purchase page's price arithmetic. The view models themselves cannot run
/// under Mono (their property setters raise changes through WPF).
/// </summary>
[Collection("AppContext")]
public sealed class DashboardTests : IDisposable
{
    public DashboardTests()
    {
        AppContext.DataFolder = Path.Combine(Path.GetTempPath(), "prd-dash-" + Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        if (Directory.Exists(AppContext.DataFolder))
        {
            Directory.Delete(AppContext.DataFolder, true);
        }
    }

    [Fact]
    public void OverviewCountsComeFromTheSavedLastScan()
    {
        bool onlyWeb;
        Assert.Equal(0, OverviewModelLoader.GetOverviewModel(out onlyWeb).LastScanDetails.TotalErrorCount);
        Assert.False(onlyWeb);

        AppContext.LastScanStore.SaveLastScanSettings(new cLastScanSettings { TotalErrorCount = 2, WebSecCount = 2 });
        Assert.Equal(2, OverviewModelLoader.GetOverviewModel(out onlyWeb).LastScanDetails.WebSecCount);
        // Only web protection issues are left: the clean cannot fix them.
        Assert.True(onlyWeb);

        AppContext.LastScanStore.SaveLastScanSettings(new cLastScanSettings { TotalErrorCount = 5, WebSecCount = 2, RegCount = 3 });
        Assert.Equal(3, OverviewModelLoader.GetOverviewModel(out onlyWeb).LastScanDetails.RegCount);
        Assert.False(onlyWeb);
    }

    [Fact]
    public void ResultLevelsAreNamedWithTextsAndTheFinalLevelIsTheWorstCategorys()
    {
        // A scan that found malware, junk and registry problems but no web issue, copied into the saved
        // last scan as MainWindowViewModel.SaveLastScanResults copies it.
        ScanSummary summary = new ScanSummary { SecurityTotalValue = 1, JunkTotalValue = 6, RegTotalValue = 3 };
        cLastScanSettings last = new cLastScanSettings
        {
            RegPercent = (int)summary.RegFoundPercent,
            JunkPercent = (int)summary.JunkFoundPercent,
            SecurityPercent = (int)summary.SecurityFoundPercent,
            WebPercent = (int)summary.WebFoundPercent
        };

        // The levels the result pages cast: each category's, -1 for a category with nothing found, the 25 the clean
        // stores when nothing is left, the final one.
        foreach (int level in new[] { last.RegPercent, last.JunkPercent, last.SecurityPercent, last.WebPercent, -1, 25, last.GetFinalLevel() })
        {
            Assert.True(Enum.IsDefined(typeof(ScanStates.ScanLevel), level));
            Assert.NotEqual("N-A", LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey((ScanStates.ScanLevel)level)));
        }
        // A category with a small share of the findings is still above Low; one with none reads Low.
        Assert.Equal(new[] { ScanStates.ScanLevel.Moderate, ScanStates.ScanLevel.Moderate, ScanStates.ScanLevel.Severe, ScanStates.ScanLevel.Low },
            new[] { last.SecurityPercent, last.RegPercent, last.JunkPercent, last.WebPercent }.Select(l => (ScanStates.ScanLevel)l).ToArray());
        Assert.Equal(last.JunkPercent, last.GetFinalLevel());
    }

    [Fact]
    public void CountdownRunsDownFromFiftyNineFiftyNineAndRunsOutOnceAtZero()
    {
        CountdownTimer timer = new CountdownTimer();
        List<string> shown = new List<string>();
        int ranOut = 0;
        timer.TimerElapsedEvent += shown.Add;
        timer.CountdownElapsedEvent += () => ranOut++;

        for (int i = 0; i < 3598; i++)
        {
            timer.Tick();
        }
        Assert.Equal(0, ranOut);
        timer.Tick();

        Assert.Equal(1, ranOut);
        Assert.Equal(new[] { "00:59:58", "00:00:01", "00:00:00" }, new[] { shown[0], shown[3597], shown[3598] });
    }

    [Fact]
    public void PlanPricesSplitIntoWholeAndCentsAndTakeTheDiscountOff()
    {
        int whole = 0, cents = 0;
        AppContext.SplitPrice(59.40m, ref whole, ref cents);
        Assert.Equal(new[] { 59, 40 }, new[] { whole, cents });
        AppContext.SplitPrice(4.949m, ref whole, ref cents);
        Assert.Equal(new[] { 4, 95 }, new[] { whole, cents });

        Assert.Equal(28.00m, AppContext.GetDiscountedPrice(69.99m, (int)DiscountKind.Dis_60));
        Assert.Equal(69.99m, AppContext.GetDiscountedPrice(69.99m, (int)DiscountKind.Unknown));
    }
}
