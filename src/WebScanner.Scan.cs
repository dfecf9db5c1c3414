using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using ElraRo.Base;
using ElraRo.WebBase;

/// <summary>
/// The web scan: each installed browser's state of the program's extension becomes a
/// ScanResult (WebResults); the names the dashboard uses (WebScan, ScanEngine) hand on to one list and one scan.
/// </summary>
public sealed partial class WebScanner
{
	public List<ScanResult> Items { get { return this.ScanResults; } }

	public List<ScanResult> WebScanResults { get { return this.ScanResults; } }

	public int GetFoundCount()
	{
		return this.ScanResults.Count(r => r.WebResults != null && r.WebResults.IsIssue && r.Cleaned == 0);
	}

	public void SetIEAddons(bool on)
	{
		this.ScanConfig.Set(eSubTypes.Web_AddonIE, on);
	}

	public void SetFirefoxAddons(bool on)
	{
		this.ScanConfig.Set(eSubTypes.Web_AddonFF, on);
	}

	public void SetChromeAddons(bool on)
	{
		this.ScanConfig.Set(eSubTypes.Web_AddonGC, on);
	}

	public void SetFirewall(bool on)
	{
		this.WebSectionEnabled = on;
	}

	public void SetScanInternetExplorer(bool on)
	{
		this.SetIEAddons(on);
	}

	public void SetScanFirefox(bool on)
	{
		this.SetFirefoxAddons(on);
	}

	public void SetScanChrome(bool on)
	{
		this.SetChromeAddons(on);
	}

	public void ScanWebBrowsers(ref BackgroundWorker worker, bool notify, bool uninit)
	{
		this.StartWebScan(ref worker, notify, uninit);
	}

	private void ScanApp(AppEntry app, List<ScanProgressItem> items, bool notify)
	{
		if (this.IsStopped(true) || !items.Any(i => i.SubType == app.SubType && i.Enabled))
		{
			return;
		}
		if (this.itemFound != null && notify)
		{
			this.itemFound(app.Browser.ToString(), app.SubType);
		}
		eExtensionStatus status = this.GetSingleExtensionStatus(app.Browser);
		cWebItem item = new cWebItem { ExtensionType = app.Browser, Status = status, BrowserStatus = status != eExtensionStatus.BrowserNotInstalled, ExtensionActionStat = this.GetExtensionActionRequired(status) };
		item.IsActionRequired = item.ExtensionActionStat != eExtensionStatActionRequired.None;
		this.MarkIssue(item, status);
		ScanResult result = new ScanResult { SubCategory = app.SubType, DisplayName = app.Browser.ToString(), WebResults = item };
		if (AppContext.Exclusions.IsExcluded(result))
		{
			return;
		}
		this.ScanResults.Add(result);
		if (this.resultAdded != null && notify && item.IsIssue)
		{
			this.resultAdded(result);
		}
	}

	/// <summary>
	/// Opens the browser at the extension's page (install or enable); the item counts as fixed once launched.
	/// </summary>
	private bool FixScanResult(ScanResult result, ref int fixedCount)
	{
		if (this.StopApp())
		{
			return false;
		}
		if (result.WebResults != null && result.WebResults.IsActionRequired)
		{
			this.SetSingleExtensionStatus(result.WebResults.ExtensionType, result.WebResults.Status, true);
			result.Cleaned = 1;
			fixedCount++;
			if (this.resultIndexed != null)
			{
				this.resultIndexed(fixedCount, result);
			}
		}
		return true;
	}
}

/// <summary>
/// The browsers the web scan looks at, and whether each is chosen.
/// </summary>
public sealed class ScanProgressSettings
{
	private readonly List<ScanProgressItem> items = new List<ScanProgressItem>
	{
		new ScanProgressItem { SubType = eSubTypes.Web_AddonIE },
		new ScanProgressItem { SubType = eSubTypes.Web_AddonFF },
		new ScanProgressItem { SubType = eSubTypes.Web_AddonGC }
	};

	public List<ScanProgressItem> GetItems()
	{
		return this.items;
	}

	public void Set(eSubTypes subType, bool on)
	{
		this.items.First(i => i.SubType == subType).Enabled = on;
	}
}

public sealed class ScanProgressItem
{
	public eSubTypes SubType;

	public bool Enabled;
}

/// <summary>
/// The web scan's state holder; nothing in the scanner reads it.
/// </summary>
public sealed class WebScanState
{
}

/// <summary>
/// A browser the web scan knows.
/// </summary>
public sealed class AppEntry
{
	public eBrowserType Browser;

	public eSubTypes SubType;
}

/// <summary>
/// The program's browser extension (id: setting "extensionid") per browser: Internet Explorer's
/// helper-object key, Firefox's profile extensions\id.xpi, Chrome's profile Extensions\id folder.
/// </summary>
public sealed class ExtensionManager
{
	public List<AppEntry> GetAllApps()
	{
		return new List<AppEntry>
		{
			new AppEntry { Browser = eBrowserType.InternetExplorer, SubType = eSubTypes.Web_AddonIE },
			new AppEntry { Browser = eBrowserType.Firefox, SubType = eSubTypes.Web_AddonFF },
			new AppEntry { Browser = eBrowserType.GoogleChrome, SubType = eSubTypes.Web_AddonGC }
		};
	}

	public BrowserExtension GetBrowserExtension(eBrowserType browser)
	{
		return new BrowserExtension(browser);
	}
}

/// <summary>
/// The program's extension in one browser: its status read here, or as a web card holds it.
/// </summary>
public class BrowserExtension
{
	public BrowserExtension()
	{
	}

	public BrowserExtension(eBrowserType browser)
	{
		this.BrowserType = browser;
	}

	public eBrowserType BrowserType { get; set; }

	public eExtensionStatus Status { get; set; }

	public eBrowserType GetBrowserType()
	{
		return this.BrowserType;
	}

	public int GetStatus()
	{
		string id = AppContext.Store.GetString("extensionid");
		bool found = false;
		switch (this.BrowserType)
		{
			case eBrowserType.InternetExplorer:
				const string helperObjectsKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects\";
				using (RegistryKey ie = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer"))
				{
					if (ie == null)
					{
						return (int)eExtensionStatus.BrowserNotInstalled;
					}
				}
				using (RegistryKey key = id == "" ? null : Registry.LocalMachine.OpenSubKey(helperObjectsKey + id))
				{
					found = key != null;
				}
				break;
			case eBrowserType.Firefox:
				if (PathHelper.GetFirefoxProfileFolders().Count == 0)
				{
					return (int)eExtensionStatus.BrowserNotInstalled;
				}
				found = id != "" && PathHelper.GetFirefoxProfileFolders().Any(p => File.Exists(Path.Combine(p, "extensions", id + ".xpi")));
				break;
			case eBrowserType.GoogleChrome:
				if (PathHelper.GetChromeProfileFolders().Count == 0)
				{
					return (int)eExtensionStatus.BrowserNotInstalled;
				}
				found = id != "" && PathHelper.GetChromeProfileFolders().Any(p => Directory.Exists(Path.Combine(p, "Extensions", id)));
				break;
			default:
				return (int)eExtensionStatus.None;
		}
		return (int)(found ? eExtensionStatus.InstalledEnable : eExtensionStatus.NotInstalled);
	}
}
