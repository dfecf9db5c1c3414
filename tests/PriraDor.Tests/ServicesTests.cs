/*
 * Tests the app's web calls. Serve starts ServiceStandIn.exe under mono on a free loopback port,
 * waits for its first output line, then points each service URL setting at it. The constructor
 * gives each test its own data folder and settings key through AppContext. Dispose stops the
 * server by writing a line to its input and waiting, then deletes the key and folder. The
 * "AppContext" collection keeps these tests and StartTests from running in parallel while they
 * change AppContext's static settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using App.Dashboard;
using ElraRo.Base;
using ElraRo.Settings;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The web services (activation, plan prices, scan statistics, recommended offer, database update, the
/// shop's URL); a test that calls one starts the service stand-in as its own process on a free port, with
/// the URL settings of the test's own settings key pointed at it.
/// </summary>
[Collection("AppContext")]
public sealed class ServicesTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "PriraDorTests" + Guid.NewGuid().ToString("N"));
    private readonly string keyPath = @"Software\PriraDorTests\" + Guid.NewGuid().ToString("N");
    /// <summary>
    /// Stays null in tests that never call Serve, and Dispose checks for that.
    /// </summary>
    private System.Diagnostics.Process server;

    public ServicesTests()
    {
        Directory.CreateDirectory(this.folder);
        AppContext.DataFolder = this.folder;
        AppContext.SettingsKey = this.keyPath;
    }

    private void Serve()
    {
        int port = FreePort();
        // The arguments are the port and the path of notify.log in the data folder;
        // ScanStatisticsReachTheNotificationService later reads that log for what the server
        // received.
        this.server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono",
            string.Format("\"{0}\" {1} \"{2}\"", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceStandIn.exe"), port, Path.Combine(this.folder, "notify.log")))
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        // Blocks until the server writes its first line, so no request is sent before it is
        // listening.
        this.server.StandardOutput.ReadLine();
        foreach (string[] setting in new[] { new[] { "licenseurl", "licence" }, new[] { "planserviceurl", "plan" },
            new[] { "userserive", "notify" }, new[] { "dbupdateurl", "Signatures.db" }, new[] { "offerurl", "offer" } })
        {
            AppContext.SetRegistryValue(setting[0], string.Format("http://127.0.0.1:{0}/{1}", port, setting[1]), RegistryValueKind.String);
        }
    }

    public void Dispose()
    {
        if (this.server != null)
        {
            this.server.StandardInput.WriteLine();
            // Waiting for the exit before the folder is deleted keeps notify.log from still being
            // in use.
            this.server.WaitForExit();
        }
        Registry.CurrentUser.DeleteSubKeyTree(this.keyPath, false);
        Directory.Delete(this.folder, true);
    }

    private static int FreePort()
    {
        // Port 0 lets the OS pick a free port. The listener is stopped so the server can bind that
        // port; at 206, the same step yields a port with nothing listening.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public void ActivationIsRefusedAndWithoutServerHasNoConnection()
    {
        this.Serve();
        AppContext.fdc.kuh();
        // With the server up, the serial is refused as InvalidSerial, ljs() is true, and the
        // status stays Trial.
        Assert.Equal(ix.iy.InvalidSerial, NotificationService.dik.ela("WWGD-AAAA-BBBB-CCCC-DDDD-EEEE-FFFF", acb.WinGuardian));
        Assert.True(AppContext.ljs());
        Assert.Equal(eRegStats.Trial, AppContext.fdc.kug().kjf());

        AppContext.SetRegistryValue("licenseurl", string.Format("http://127.0.0.1:{0}/licence", FreePort()), RegistryValueKind.String);
        // A fresh free port has no listener, so the same call gives NoConnection and ljs() turns
        // false.
        Assert.Equal(ix.iy.NoConnection, NotificationService.dik.ela("WWGD-AAAA-BBBB-CCCC-DDDD-EEEE-FFFF", acb.WinGuardian));
        Assert.False(AppContext.ljs());
    }

    [Fact]
    public void ActivationReplyThatIsNotJsonIsAFailedRegistration()
    {
        AppContext.fdc.kuh();
        string url = string.Format("http://127.0.0.1:{0}/", FreePort());
        using (HttpListener listener = new HttpListener())
        {
            listener.Prefixes.Add(url);
            listener.Start();
            // The callback answers the one request with an HTML page; the using block disposes the
            // listener after ela returns.
            listener.BeginGetContext(result =>
            {
                HttpListenerResponse response = listener.EndGetContext(result).Response;
                byte[] page = System.Text.Encoding.UTF8.GetBytes("<html><body>Service unavailable</body></html>");
                response.OutputStream.Write(page, 0, page.Length);
                response.Close();
            }, null);
            AppContext.SetRegistryValue("licenseurl", url, RegistryValueKind.String);
            // A reply that is not JSON gives ix.iy.Unknown, and the status below stays Trial.
            Assert.Equal(ix.iy.Unknown, NotificationService.dik.ela("WWGD-AAAA-BBBB-CCCC-DDDD-EEEE-FFFF", acb.WinGuardian));
        }
        Assert.Equal(eRegStats.Trial, AppContext.fdc.kug().kjf());
    }

    [Fact]
    public void PlanPriceComesForTheCountryOfTheRuntimeParameters()
    {
        this.Serve();
        AppContext.SetRegistryValue("cd", "uk", RegistryValueKind.String);

        var plan = NotificationService.FetchPlanInfo();
        // The plan comes back for the country stored under "cd", and plan 4 there costs 69.99.
        Assert.Equal("uk", plan.ccode);
        Assert.Equal(69.99m, plan.plan.Single(p => p.planid == 4).tprice);
    }

    [Fact]
    public void ScanStatisticsReachTheNotificationService()
    {
        this.Serve();
        // The log shows the field mapping: SecCount goes to MalwareCount, RegCount to
        // SysBoostCount and TotalErrorCount to TotalCount; WebSecCount is not checked.
        Assert.True(CCleanerManager.SaveLastScanResult(new cLastScanSettings { RegCount = 3, SecCount = 2, WebSecCount = 1, TotalErrorCount = 6 }));

        string log = File.ReadAllText(Path.Combine(this.folder, "notify.log"));
        Assert.Contains("ProductScanInfo", log);
        Assert.Contains("<MalwareCount>2</MalwareCount>", log);
        Assert.Contains("<SysBoostCount>3</SysBoostCount>", log);
        Assert.Contains("<TotalCount>6</TotalCount>", log);
    }

    [Fact]
    public void RecommendedOfferIsReadAndNotOfferedOnceExcluded()
    {
        this.Serve();
        ProductInfo offer = NotificationService.FetchOffer();
        Assert.Equal("Stand-in Sample App", offer.ProductName);

        // Once its ProductId is excluded, the same offer is no longer returned and FetchOffer
        // gives null.
        AppContext.ExcludeOffer(offer.ProductId);
        Assert.Null(NotificationService.FetchOffer());
    }

    [Fact]
    public void DatabaseUpdateReplacesAnOlderDatabaseAndKeepsANewerOne()
    {
        this.Serve();
        ScanDatabaseLoader loader = new ScanDatabaseLoader();
        // No database file exists yet, so the version reads 0. An older version 1 is replaced by
        // the server's version 2 and UpdateDatabase returns true. A newer version 5 is kept and it
        // returns false.
        Assert.Equal(0, loader.GetDatabaseVersion());
        SecurityScannerTests.CreateDatabase(1, "files");
        Assert.True(loader.UpdateDatabase());
        Assert.Equal(2, loader.GetDatabaseVersion());

        SecurityScannerTests.CreateDatabase(5, "files");
        Assert.False(loader.UpdateDatabase());
        Assert.Equal(5, loader.GetDatabaseVersion());
    }

    [Fact]
    public void PurchaseUrlCarriesDiscountSourceAndPlan()
    {
        // Needs no server: the URL starts with GetBuyUrl() and "?", carries the discount as its
        // integer value and the source by name, and Premium is sent as id=1.
        string url = PurchaseLauncher.BuildUrl("", DiscountKind.Dis_60, ActionSource.Unknown, OfferTier.Premium);

        Assert.StartsWith(AppContext.GetBuyUrl() + "?", url);
        Assert.Contains("&dis=" + (int)DiscountKind.Dis_60, url);
        Assert.Contains("&src=Unknown", url);
        Assert.Contains("&id=1&", url);
    }
}
