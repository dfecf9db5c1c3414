using System;
using ElraRo.Settings;

public sealed class ScanStatusService
{
	public ScanStatusService()
	{
		// The key is static, so creating any instance replaces the value seen by every other
		// instance.
		ScanStatusService.userServiceKey = AppContext.GetKeyValue<string>("userserive");
	}

	internal static string userServiceKey = "";

	/// <summary>
	/// Sends one scan summary to the web service; returns false on any exception, otherwise
	/// whatever the proxy leaves in the ref flag.
	/// </summary>
	internal bool SaveScanStatus(cLastScanSettings _scanresult, bool bFoundIssues, ScanTimeLog scanTimeDetails)
	{
		bool result = true;
		try
		{
			FENRIREL.UserPlanInfoService.ProdInfoScanInsert Objproductinfomapped = new FENRIREL.UserPlanInfoService.ProdInfoScanInsert();
			Objproductinfomapped.ProductId = AppContext.IS_PRODUCT_SUITE_PERSONAL;
			Objproductinfomapped.OSName = string.Format("{0} {1}", AppContext.WinInfo.OS, SizeFormatter.GetWindowsArchitecture().ToString());
			Objproductinfomapped.Source = AppContext.ProductSource;
			Objproductinfomapped.MalwareCount = new int?(_scanresult.SecCount);
			Objproductinfomapped.DiscSpeedupCount = new int?(_scanresult.JunkPrivCount);
			Objproductinfomapped.SysBoostCount = new int?(_scanresult.RegCount);
			Objproductinfomapped.WebProtectionCount = new int?(_scanresult.WebSecCount);
			// Completion is reported as the inverse of finding issues, so a scan with issues is
			// sent as incomplete.
			Objproductinfomapped.ScanComplete = new bool?(!bFoundIssues);
			Objproductinfomapped.TotalCount = new int?(_scanresult.TotalErrorCount);
			// The scan size sent is only the junk and privacy size, as formatted text, with the
			// raw value sent next to it.
			Objproductinfomapped.Scansize = SizeFormatter.FormatSize(_scanresult.JunkPrivSize);
			Objproductinfomapped.JunkPrivacySize = _scanresult.JunkPrivSize;
			Objproductinfomapped.MalwareScanTime = scanTimeDetails.SecurityTime;
			Objproductinfomapped.DiskSpeedupScanTime = scanTimeDetails.JunkTime;
			Objproductinfomapped.SystemBoostScanTime = scanTimeDetails.RegistryTime;
			Objproductinfomapped.WebProtectionScanTime = scanTimeDetails.WebProtectionTime;
			Objproductinfomapped.ScanTakenTime = scanTimeDetails.TotalScanTime;
			Objproductinfomapped.AppInstalledDate = new DateTime?(AppContext.InstallSettings.GetInstance().lastInstallDateTime);
			ProxyHelper<FENRIREL.UserPlanInfoService.ProdInfoScanInsert, FENRIREL.UserPlanInfoService.cRetCode> proxyHelper = new ProxyHelper<FENRIREL.UserPlanInfoService.ProdInfoScanInsert, FENRIREL.UserPlanInfoService.cRetCode>();
			// The kind is sent as its enum name, "ProductScanInfo"; renaming the member changes
			// what the service receives.
			proxyHelper.ProductLastScanDetails(ScanStatusService.userServiceKey, ScanStatusService.ScanStatusKind.ProductScanInfo.ToString(), Objproductinfomapped, "", ref result);
		}
		catch (Exception ex)
		{
			result = false;
			AppContext.Log.WriteLog("cScanStatusService|SaveScanStatus|", ex);
		}
		return result;
	}

	public enum ScanStatusKind
	{
		None,
		ProductScanInfo
	}
}
