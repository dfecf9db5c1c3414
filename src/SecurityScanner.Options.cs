using System.Linq;
using ElraRo.Base;
using ElraRo.SecBase;

/// <summary>
/// The security scan's switches under the names the dashboard uses (MainWindowViewModel.SetScanParams);
/// each pair shares one checkbox there: files/folders, products/softwares, values/CLSIDs, browser files/extensions.
/// </summary>
public sealed partial class SecurityScanner
{
	public int GetFoundCount()
	{
		return this.Results.Count(r => r.Cleaned == 0);
	}

	/// <summary>
	/// The dashboard's sub-type of a security scan type: the SubCategory its results are filed under.
	/// </summary>
	public static eSubTypes SubTypeOf(eSecScanType type)
	{
		switch (type)
		{
		case eSecScanType.Files:
		case eSecScanType.Folders:
			return eSubTypes.Sec_File_Folders;
		case eSecScanType.Services:
			return eSubTypes.Sec_Services;
		case eSecScanType.Softwares:
		case eSecScanType.Products:
			return eSubTypes.Sec_Softwares;
		case eSecScanType.RegKeyVal:
		case eSecScanType.RegCLSID:
			return eSubTypes.Sec_Registry;
		case eSecScanType.Startuptasks:
			return eSubTypes.Sec_Startup;
		case eSecScanType.ChromeExtensions:
		case eSecScanType.ChromeFiles:
			return eSubTypes.Sec_GC;
		case eSecScanType.FireFoxExtensions:
		case eSecScanType.FireFoxFiles:
			return eSubTypes.Sec_FF;
		case eSecScanType.IEUrls:
			return eSubTypes.Sec_IE;
		default:
			return eSubTypes.None;
		}
	}

	public void SetFileScan(bool on)
	{
		this.SetFilesEnabled(on);
	}

	public void FolderScan(bool on)
	{
		this.SetFoldersEnabled(on);
	}

	public bool FolderScan()
	{
		return this.IsFoldersEnabled();
	}

	public void ServiceScan(bool on)
	{
		this.SetServicesEnabled(on);
	}

	public bool ServiceScan()
	{
		return this.IsServicesEnabled();
	}

	public void SetSoftwareFileScan(bool on)
	{
		this.SetProductsEnabled(on);
	}

	public void SoftwareScan(bool on)
	{
		this.SetSoftwaresEnabled(on);
	}

	public bool SoftwareScan()
	{
		return this.IsSoftwaresEnabled();
	}

	public void SetRegistryValueScan(bool on)
	{
		this.SetRegKeyValuesEnabled(on);
	}

	public void RegistryScan(bool on)
	{
		this.SetRegClsidsEnabled(on);
	}

	public bool RegistryScan()
	{
		return this.IsRegClsidsEnabled();
	}

	public void StartupScan(bool on)
	{
		this.SetStartupTasksEnabled(on);
	}

	public bool StartupScan()
	{
		return this.IsStartupTasksEnabled();
	}

	public void SetFirefoxProfileScan(bool on)
	{
		this.SetFireFoxFilesEnabled(on);
	}

	public void FirefoxScan(bool on)
	{
		this.SetFireFoxExtensionsEnabled(on);
	}

	public bool FirefoxScan()
	{
		return this.IsFireFoxExtensionsEnabled();
	}

	public void SetChromeProfileScan(bool on)
	{
		this.SetChromeFilesEnabled(on);
	}

	public void ChromeScan(bool on)
	{
		this.SetChromeExtensionsEnabled(on);
	}

	public bool ChromeScan()
	{
		return this.IsChromeExtensionsEnabled();
	}

	public void InternetExplorerScan(bool on)
	{
		this.SetInternetExplorerEnabled(on);
	}

	public bool InternetExplorerScan()
	{
		return this.IsInternetExplorerEnabled();
	}
}

/// <summary>
/// The security parts chosen for the scan, as the dashboard reads them back from the scanner.
/// </summary>
public sealed class SecurityOptions
{
	public bool FileFolders;
	public bool Registry;
	public bool Softwares;
	public bool Services;
	public bool Startup;
	public bool InternetExplorer;
	public bool Chrome;
	public bool Firefox;
	public bool Browsers;
}
