/*
 * Reports a finished scan's counts and timings through ProxyHelper. The constructor reads a key
 * from AppContext into a static field. SaveScanStatus copies the last-scan figures into a
 * ProdInfoScanInsert and sends it under that key.
 */
using System;
using ElraRo.Settings;

public sealed class ScanStatusService
{
	public ScanStatusService()
	{
		// The key is static, so each new instance overwrites it for all instances.
		ScanStatusService.userServiceKey = AppContext.GetKeyValue<string>("userserive");
	}

	internal static string userServiceKey = "";

	internal bool SaveScanStatus(cLastScanSettings lastScan, bool foundIssues, ScanTimeLog scanTimeDetails)
	{
		bool result = true;
		try
		{
			FENRIREL.UserPlanInfoService.ProdInfoScanInsert scanInfo = new FENRIREL.UserPlanInfoService.ProdInfoScanInsert();
			scanInfo.ProductId = AppContext.IS_PRODUCT_SUITE_PERSONAL;
			scanInfo.OSName = string.Format("{0} {1}", AppContext.WinInfo.OS, SizeFormatter.GetWindowsArchitecture());
			scanInfo.Source = AppContext.ProductSource;
			scanInfo.MalwareCount = lastScan.SecCount;
			scanInfo.DiscSpeedupCount = lastScan.JunkPrivCount;
			scanInfo.SysBoostCount = lastScan.RegCount;
			scanInfo.WebProtectionCount = lastScan.WebSecCount;
			scanInfo.ScanComplete = !foundIssues;
			scanInfo.TotalCount = lastScan.TotalErrorCount;
			// Scansize carries the formatted text of the junk size, while JunkPrivacySize carries
			// the raw number.
			scanInfo.Scansize = SizeFormatter.FormatSize(lastScan.JunkPrivSize);
			scanInfo.JunkPrivacySize = lastScan.JunkPrivSize;
			scanInfo.MalwareScanTime = scanTimeDetails.SecurityTime;
			scanInfo.DiskSpeedupScanTime = scanTimeDetails.JunkTime;
			scanInfo.SystemBoostScanTime = scanTimeDetails.RegistryTime;
			scanInfo.WebProtectionScanTime = scanTimeDetails.WebProtectionTime;
			scanInfo.ScanTakenTime = scanTimeDetails.TotalScanTime;
			scanInfo.AppInstalledDate = AppContext.InstallSettings.GetInstance().lastInstallDateTime;
			ProxyHelper<FENRIREL.UserPlanInfoService.ProdInfoScanInsert, FENRIREL.UserPlanInfoService.cRetCode> proxyHelper = new ProxyHelper<FENRIREL.UserPlanInfoService.ProdInfoScanInsert, FENRIREL.UserPlanInfoService.cRetCode>();
			// result is passed by ref, so the proxy call can change the return value; the kind is
			// sent as the enum name "ProductScanInfo".
			proxyHelper.ProductLastScanDetails(ScanStatusService.userServiceKey, ScanStatusService.ScanStatusKind.ProductScanInfo.ToString(), scanInfo, "", ref result);
		}
		catch (Exception ex)
		{
			// Any exception, including one from the proxy call, makes the method return false.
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
