/*
 * Scans browser-related data for each app that ExtensionManager lists, and turns browser extension
 * statuses into actions, issue flags, toggled states and status codes. Callers subscribe through
 * Add and Remove method pairs that combine handlers into private delegates. StartWebScan and
 * FixAllExtensionIssues raise those delegates. StartWebScan counts the enabled sections, resets
 * ScanResults, hands each app with the ScanConfig items to ScanApp, and signals completion in a
 * finally block. Other methods read an extension's status from a fresh ExtensionManager or open a
 * browser through AppContext.Utilities.StartProcess.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ElraRo.Base;
using ElraRo.WebBase;

public sealed partial class WebScanner : CleanerBase
{
	public WebScanner()
	{
		try
		{
			this.ExtensionsSectionEnabled = true;
			this.PluginsSectionEnabled = true;
			this.SettingsSectionEnabled = true;
			this.WebSectionEnabled = true;
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cWebScanner|cWebScanner", ex);
		}
	}

	public bool ExtensionsSectionEnabled
	{
		get
		{
			return this.mExtensionsSectionEnabled;
		}
		set
		{
			this.mExtensionsSectionEnabled = value;
		}
	}

	public bool PluginsSectionEnabled
	{
		get
		{
			return this.mPluginsSectionEnabled;
		}
		set
		{
			this.mPluginsSectionEnabled = value;
		}
	}

	public bool SettingsSectionEnabled
	{
		get
		{
			return this.mSettingsSectionEnabled;
		}
		set
		{
			this.mSettingsSectionEnabled = value;
		}
	}

	public bool WebSectionEnabled
	{
		get
		{
			return this.mWebSectionEnabled;
		}
		set
		{
			this.mWebSectionEnabled = value;
		}
	}

	/// <summary>
	/// Handlers follow the delegate += and -= rules: adding one twice calls it twice, and removing
	/// one never added changes nothing.
	/// </summary>
	public void AddSectionCountChanged(WebScanner.SectionCountHandler del)
	{
		this.sectionCountChanged += del;
	}

	public void RemoveSectionCountChanged(WebScanner.SectionCountHandler del)
	{
		this.sectionCountChanged -= del;
	}

	public void AddItemFound(WebScanner.ItemFoundHandler del)
	{
		this.itemFound += del;
	}

	public void RemoveItemFound(WebScanner.ItemFoundHandler del)
	{
		this.itemFound -= del;
	}

	public void AddScanCompleted(WebScanner.ScanCompletedHandler del)
	{
		this.scanCompleted += del;
	}

	public void RemoveScanCompleted(WebScanner.ScanCompletedHandler del)
	{
		this.scanCompleted -= del;
	}

	public void AddResultAdded(WebScanner.ResultAddedHandler del)
	{
		this.resultAdded += del;
	}

	public void RemoveResultAdded(WebScanner.ResultAddedHandler del)
	{
		this.resultAdded -= del;
	}

	public void AddIssueCounted(WebScanner.IssueCountHandler del)
	{
		this.issueCounted += del;
	}

	public void RemoveIssueCounted(WebScanner.IssueCountHandler del)
	{
		this.issueCounted -= del;
	}

	public void AddResultIndexed(WebScanner.ResultIndexHandler del)
	{
		this.resultIndexed += del;
	}

	public void RemoveResultIndexed(WebScanner.ResultIndexHandler del)
	{
		this.resultIndexed -= del;
	}

	public void AddStatusChanged(WebScanner.StatusChangedHandler del)
	{
		this.statusChanged += del;
	}

	public void RemoveStatusChanged(WebScanner.StatusChangedHandler del)
	{
		this.statusChanged -= del;
	}

	public bool AutoFixEnabled
	{
		get
		{
			return this.mAutoFixEnabled;
		}
		set
		{
			this.mAutoFixEnabled = value;
		}
	}

	public bool ShowProgress
	{
		get
		{
			return this.mShowProgress;
		}
		set
		{
			this.mShowProgress = value;
		}
	}

	/// <summary>
	/// Counts only the extensions, plugins and settings flags, so the result is 0 to 3;
	/// WebSectionEnabled does not add to it. Right after construction it is 3.
	/// </summary>
	public int GetScanSectionCount()
	{
		int count = 0;
		try
		{
			if (this.ExtensionsSectionEnabled)
			{
				count++;
			}
			if (this.PluginsSectionEnabled)
			{
				count++;
			}
			if (this.SettingsSectionEnabled)
			{
				count++;
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cWebScanner|GetScanSectionCount", ex);
		}
		return count;
	}

	public void StartWebScan(ref BackgroundWorker worker, bool notify = true, bool uninit = true)
	{
		try
		{
			int scanSectionCount = this.GetScanSectionCount();
			// worker is stored in mScanWorker and never reassigned, even though it is passed by
			// ref.
			this.mScanWorker = worker;
			// Listeners are notified only when notify is true; with it false the scan runs
			// silently, including completion.
			if (this.sectionCountChanged != null && notify)
			{
				this.sectionCountChanged(scanSectionCount);
			}
			// A non-null list is cleared rather than replaced, so anyone holding the same list
			// sees it emptied; a list set to null by a caller is recreated.
			if (this.ScanResults == null)
			{
				this.ScanResults = new List<ScanResult>();
			}
			else
			{
				this.ScanResults.Clear();
			}
			// With no section enabled the method returns with an empty ScanResults, and the
			// finally block still raises scanCompleted when notify is true.
			if (scanSectionCount == 0)
			{
				return;
			}
			List<AppEntry> allApps = new ExtensionManager().GetAllApps();
			List<ScanProgressItem> items = this.ScanConfig.GetItems();
			// Apps are scanned one by one; an exception from any app ends the loop and is logged,
			// and the remaining apps are skipped.
			allApps.ForEach(app => this.ScanApp(app, items, notify));
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cWebScanner|StartWebScan", ex);
		}
		finally
		{
			// Runs on normal end, early return and exception alike, so a notifying call raises
			// completion once whatever happens.
			if (this.scanCompleted != null && notify)
			{
				this.scanCompleted();
			}
		}
	}

	/// <summary>
	/// Only NotInstalled asks for InstallNow, and only InstalledDisable and InstalledNotConfigured
	/// ask for EnableNow; every other value, including any not listed, maps to None.
	/// </summary>
	internal eExtensionStatActionRequired GetExtensionActionRequired(eExtensionStatus status)
	{
		eExtensionStatActionRequired result = eExtensionStatActionRequired.None;
		try
		{
			switch (status)
			{
			case eExtensionStatus.None:
			case eExtensionStatus.InstalledEnable:
			case eExtensionStatus.BrowserNotInstalled:
			case eExtensionStatus.InstalledEnableGPO:
			case eExtensionStatus.BrowserNotCompatible:
			case eExtensionStatus.FrameworkNotFound:
			case eExtensionStatus.BrowserNotScanned:
				result = eExtensionStatActionRequired.None;
				break;
			case eExtensionStatus.NotInstalled:
				result = eExtensionStatActionRequired.InstallNow;
				break;
			case eExtensionStatus.InstalledDisable:
			case eExtensionStatus.InstalledNotConfigured:
				result = eExtensionStatActionRequired.EnableNow;
				break;
			default:
				result = eExtensionStatActionRequired.None;
				break;
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cWebScanner|GetExtensionActionStat", ex);
		}
		return result;
	}

	/// <summary>
	/// Unlike GetExtensionActionRequired, only NotInstalled counts as an issue; a disabled
	/// extension, which maps to EnableNow, leaves IsIssue false.
	/// </summary>
	public void MarkIssue(cWebItem item, eExtensionStatus status)
	{
		item.IsIssue = (status == eExtensionStatus.NotInstalled);
	}

	/// <summary>
	/// Decodes twice: the input must be a JSON object whose key holds a string of JSON, which is
	/// then read as T. For example, {"a":"[1,2]"} with key "a" and T as List&lt;int&gt; gives
	/// [1,2]. If any step throws, the input is logged with the error and default(T) is returned.
	/// </summary>
	public T ParseJson<T>(string strValue, string key)
	{
		try
		{
			JObject jObject = (JObject)JsonConvert.DeserializeObject(strValue);
			string value = jObject[key].Value<string>();
			return JsonConvert.DeserializeObject<T>(value);
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cWebScanner|ParseJson|input" + strValue, ex);
		}
		return default(T);
	}

	/// <summary>
	/// A new ExtensionManager is made on each call, and the browser extension's GetStatus value is
	/// cast to eExtensionStatus; on an exception the result is None.
	/// </summary>
	public eExtensionStatus GetSingleExtensionStatus(eBrowserType browserType)
	{
		eExtensionStatus result = eExtensionStatus.None;
		ExtensionManager extensionManager = null;
		try
		{
			extensionManager = new ExtensionManager();
			result = (eExtensionStatus)extensionManager.GetBrowserExtension(browserType).GetStatus();
			return result;
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cWebScanner|GetSingleExtensionStatus", ex);
			return result;
		}
		finally
		{
			extensionManager = null;
		}
	}

	/// <summary>
	/// A disabled status opens the browser, with Firefox sent to about:addons and the other two
	/// opened with no argument; any other status opens the browser at AppContext.ExtensionUrl.
	/// Browser types other than these three open nothing, and every path returns None.
	/// </summary>
	public eExtensionStatus SetSingleExtensionStatus(eBrowserType browserType, eExtensionStatus status, bool silent)
	{
		try
		{
			if (status == eExtensionStatus.InstalledDisable)
			{
				switch (browserType)
				{
				case eBrowserType.InternetExplorer:
					AppContext.Utilities.StartProcess("iexplore.exe", "", false, true, true);
					break;
				case eBrowserType.Firefox:
					AppContext.Utilities.StartProcess("firefox.exe", "about:addons", false, true, true);
					break;
				case eBrowserType.GoogleChrome:
					AppContext.Utilities.StartProcess("chrome.exe", "", false, true, true);
					break;
				}
			}
			else
			{
				switch (browserType)
				{
				case eBrowserType.InternetExplorer:
					AppContext.Utilities.StartProcess("iexplore.exe", AppContext.ExtensionUrl, false, true, true);
					break;
				case eBrowserType.Firefox:
					AppContext.Utilities.StartProcess("firefox.exe", AppContext.ExtensionUrl, false, true, true);
					break;
				case eBrowserType.GoogleChrome:
					AppContext.Utilities.StartProcess("chrome.exe", AppContext.ExtensionUrl, false, true, true);
					break;
				}
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cWebScanner|SetSingleExtensionStatus", ex);
		}
		return eExtensionStatus.None;
	}

	/// <summary>
	/// Reads the current status the same way as GetSingleExtensionStatus; the passed status is
	/// returned only when reading it throws.
	/// </summary>
	public eExtensionStatus ApplyExtensionStatus(eBrowserType browserType, eExtensionStatus status, bool silent)
	{
		eExtensionStatus result = status;
		ExtensionManager extensionManager = null;
		try
		{
			extensionManager = new ExtensionManager();
			result = (eExtensionStatus)extensionManager.GetBrowserExtension(browserType).GetStatus();
			return result;
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("GeneralSettingsViewModel|GetSingleExtensionStatus", ex);
			return result;
		}
		finally
		{
			extensionManager = null;
		}
	}

	/// <summary>
	/// A null list returns false and raises nothing; an empty list raises issueCounted(0) and
	/// returns true, since All is true on no items. If FixScanResult throws, totalFixed keeps its
	/// old value and statusChanged is not raised.
	/// </summary>
	public bool FixAllExtensionIssues(ref List<ScanResult> results, ref int totalFixed)
	{
		bool result = false;
		try
		{
			if (results != null)
			{
				// issueCounted gets the number of results before any is fixed, and statusChanged
				// gets false after the loop.
				if (this.issueCounted != null)
				{
					this.issueCounted(results.Count);
				}
				// A ref parameter can't be captured by a lambda, which is why the count goes
				// through a local.
				int fixedCount = totalFixed;
				// Each result is handed to FixScanResult with a local copy of the counter, which is
				// handed back to the caller's totalFixed. All stops at the first false result.
				result = results.All(e => this.FixScanResult(e, ref fixedCount));
				totalFixed = fixedCount;
				if (this.statusChanged != null)
				{
					this.statusChanged(false);
				}
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cWebScanner|FixAllExtensionIssues", ex);
		}
		// True when every result was handled without a stop.
		return result;
	}

	/// <summary>
	/// Flips between installed and not installed. Any not-installed or unknown state becomes
	/// InstalledEnable, and any installed state becomes NotInstalled. A missing, incompatible or
	/// unscanned browser becomes None, and values not listed keep the InstalledEnable default.
	/// </summary>
	public eExtensionStatus ToggledExtensionStatus(eExtensionStatus status, bool silentOnUninstall = true)
	{
		eExtensionStatus result = eExtensionStatus.InstalledEnable;
		switch (status)
		{
		case eExtensionStatus.None:
		case eExtensionStatus.NotInstalled:
		case eExtensionStatus.FrameworkNotFound:
			result = eExtensionStatus.InstalledEnable;
			break;
		case eExtensionStatus.InstalledEnable:
		case eExtensionStatus.InstalledDisable:
		case eExtensionStatus.InstalledNotConfigured:
		case eExtensionStatus.InstalledEnableGPO:
			result = eExtensionStatus.NotInstalled;
			break;
		case eExtensionStatus.BrowserNotInstalled:
		case eExtensionStatus.BrowserNotCompatible:
		case eExtensionStatus.BrowserNotScanned:
			result = eExtensionStatus.None;
			break;
		}
		return result;
	}

	/// <summary>
	/// Codes are text: "2" for enabled, "3" for disabled or not configured, "4" for not installed,
	/// and "1" for everything else; InstalledEnableGPO, for instance, gives "2".
	/// </summary>
	public string GetExtensionStatusCode(eExtensionStatus status)
	{
		string result = "1";
		switch (status)
		{
		case eExtensionStatus.None:
		case eExtensionStatus.BrowserNotInstalled:
		case eExtensionStatus.BrowserNotCompatible:
		case eExtensionStatus.FrameworkNotFound:
		case eExtensionStatus.BrowserNotScanned:
			result = "1";
			break;
		case eExtensionStatus.NotInstalled:
			result = "4";
			break;
		case eExtensionStatus.InstalledEnable:
		case eExtensionStatus.InstalledEnableGPO:
			result = "2";
			break;
		case eExtensionStatus.InstalledDisable:
		case eExtensionStatus.InstalledNotConfigured:
			result = "3";
			break;
		default:
			result = "1";
			break;
		}
		return result;
	}

	/// <summary>
	/// Makes the same launches as the non-disabled branch of SetSingleExtensionStatus: the chosen
	/// browser opens at AppContext.ExtensionUrl, and other browser types do nothing.
	/// </summary>
	internal void InstallExtensionByBrowser(eBrowserType browserType)
	{
		try
		{
			switch (browserType)
			{
			case eBrowserType.InternetExplorer:
				AppContext.Utilities.StartProcess("iexplore.exe", AppContext.ExtensionUrl, false, true, true);
				break;
			case eBrowserType.Firefox:
				AppContext.Utilities.StartProcess("firefox.exe", AppContext.ExtensionUrl, false, true, true);
				break;
			case eBrowserType.GoogleChrome:
				AppContext.Utilities.StartProcess("chrome.exe", AppContext.ExtensionUrl, false, true, true);
				break;
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cWebScanner|InstallExtensionByBrowser", ex);
		}
	}

	/// <summary>
	/// Each delegate is null until a handler is added, which is why every raise checks for null
	/// first.
	/// </summary>
	private WebScanner.SectionCountHandler sectionCountChanged;

	private WebScanner.ItemFoundHandler itemFound;

	private WebScanner.ScanCompletedHandler scanCompleted;

	private WebScanner.ResultAddedHandler resultAdded;

	private WebScanner.IssueCountHandler issueCounted;

	private WebScanner.ResultIndexHandler resultIndexed;

	private WebScanner.StatusChangedHandler statusChanged;

	private bool mAutoFixEnabled;

	private bool mShowProgress;

	private BackgroundWorker mScanWorker;

	private bool mExtensionsSectionEnabled;

	private bool mPluginsSectionEnabled;

	private bool mSettingsSectionEnabled;

	private bool mWebSectionEnabled;

	/// <summary>
	/// StartWebScan clears or recreates this list at the start of each scan.
	/// </summary>
	public List<ScanResult> ScanResults = new List<ScanResult>();

	/// <summary>
	/// Its GetItems result is read once per scan and passed to every ScanApp call.
	/// </summary>
	public ScanProgressSettings ScanConfig = new ScanProgressSettings();

	private WebScanState mScanState = new WebScanState();

	public delegate void IssueCountHandler(int count);

	public delegate void StatusChangedHandler(bool status);

	public delegate void ResultIndexHandler(int idx, ScanResult result);

	public delegate void ResultAddedHandler(ScanResult result);

	public delegate void ScanCompletedHandler();

	public delegate void SectionCountHandler(int count);

	public delegate void ItemFoundHandler(string name, eSubTypes subType);
}
