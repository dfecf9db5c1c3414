/*
 * Looks up names from a scan database on the local machine and turns every hit into a ScanResult.
 * The places it searches are files, folders, services, registry keys and values, CLSIDs, installed
 * products and software, startup entries, Firefox and Chrome profiles, and Internet Explorer
 * start-page values. StartSecurityScan runs each enabled scan in a fixed order on a caller's
 * BackgroundWorker. Each scan loads its name list through databaseLoader, expands it into
 * candidate paths or keys with a small context class, and checks every candidate for existence.
 * Hits go through AddResult or AddFileResult, which apply the stop and exclusion checks, append to
 * Results and raise resultFound. CleanFoundMalwares later routes each result to a delete routine
 * chosen by its scan type, and honours pause and cancel between items. Handlers for all nine
 * events are added and removed with lock-free compare-and-swap loops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;
using ElraRo.Base;
using ElraRo.Base.StartupManager;
using ElraRo.SecBase;
using ElraRo.Settings;

public sealed partial class SecurityScanner : CleanerBase
{
	/// <summary>
	/// By default only registry values, CLSIDs, startup tasks and products are on, so
	/// CountEnabledScans returns 4 until a caller changes the flags. The other nine scans must be
	/// switched on explicitly.
	/// </summary>
	public SecurityScanner()
	{
		this.SetFilesEnabled(false);
		this.SetFoldersEnabled(false);
		this.SetServicesEnabled(false);
		this.SetSoftwaresEnabled(false);
		this.SetRegKeyValuesEnabled(true);
		this.SetRegClsidsEnabled(true);
		this.SetStartupTasksEnabled(true);
		this.SetProductsEnabled(true);
	}

	public bool IsFilesEnabled()
	{
		return this.filesEnabled;
	}

	public void SetFilesEnabled(bool enabled)
	{
		this.filesEnabled = enabled;
	}

	public bool IsFoldersEnabled()
	{
		return this.foldersEnabled;
	}

	public void SetFoldersEnabled(bool enabled)
	{
		this.foldersEnabled = enabled;
	}

	public bool IsServicesEnabled()
	{
		return this.servicesEnabled;
	}

	public void SetServicesEnabled(bool enabled)
	{
		this.servicesEnabled = enabled;
	}

	public bool IsSoftwaresEnabled()
	{
		return this.softwaresEnabled;
	}

	public void SetSoftwaresEnabled(bool enabled)
	{
		this.softwaresEnabled = enabled;
	}

	public bool IsProductsEnabled()
	{
		return this.productsEnabled;
	}

	public void SetProductsEnabled(bool enabled)
	{
		this.productsEnabled = enabled;
	}

	public bool IsRegKeyValuesEnabled()
	{
		return this.regKeyValuesEnabled;
	}

	public void SetRegKeyValuesEnabled(bool enabled)
	{
		this.regKeyValuesEnabled = enabled;
	}

	public bool IsRegClsidsEnabled()
	{
		return this.regClsidsEnabled;
	}

	public void SetRegClsidsEnabled(bool enabled)
	{
		this.regClsidsEnabled = enabled;
	}

	public bool IsStartupTasksEnabled()
	{
		return this.startupTasksEnabled;
	}

	public void SetStartupTasksEnabled(bool enabled)
	{
		this.startupTasksEnabled = enabled;
	}

	public bool IsInternetExplorerEnabled()
	{
		return this.internetExplorerEnabled;
	}

	public void SetInternetExplorerEnabled(bool enabled)
	{
		this.internetExplorerEnabled = enabled;
	}

	public bool IsFireFoxFilesEnabled()
	{
		return this.fireFoxFilesEnabled;
	}

	public void SetFireFoxFilesEnabled(bool enabled)
	{
		this.fireFoxFilesEnabled = enabled;
	}

	public bool IsFireFoxExtensionsEnabled()
	{
		return this.fireFoxExtensionsEnabled;
	}

	public void SetFireFoxExtensionsEnabled(bool enabled)
	{
		this.fireFoxExtensionsEnabled = enabled;
	}

	public bool IsChromeFilesEnabled()
	{
		return this.chromeFilesEnabled;
	}

	public void SetChromeFilesEnabled(bool enabled)
	{
		this.chromeFilesEnabled = enabled;
	}

	public bool IsChromeExtensionsEnabled()
	{
		return this.chromeExtensionsEnabled;
	}

	public void SetChromeExtensionsEnabled(bool enabled)
	{
		this.chromeExtensionsEnabled = enabled;
	}

	/// <summary>
	/// CleanContext.CleanItem polls this flag every 250 ms before each item. While it is true, the
	/// cleaning thread sleeps and no further item is touched.
	/// </summary>
	public bool IsPaused()
	{
		return this.paused;
	}

	public void SetPaused(bool value)
	{
		this.paused = value;
	}

	/// <summary>
	/// CleanItem reads this after any pause. Once it is true, CleanItem returns false, and because
	/// CleanFoundMalwares walks the results with All, that item and every later one are left
	/// uncleaned.
	/// </summary>
	public bool IsCleanCancelled()
	{
		return this.cleanCancelled;
	}

	public void SetCleanCancelled(bool value)
	{
		this.cleanCancelled = value;
	}

	/// <summary>
	/// Adds a handler without taking a lock. It combines the handler with a snapshot of the field
	/// and stores the result only if the field still holds that snapshot. If another thread changed
	/// the field in between, CompareExchange returns the newer value and the loop retries with it,
	/// so no concurrently added handler is lost.
	/// </summary>
	public void AddScanStarted(SecurityScanner.ScanStartedHandler handler)
	{
		SecurityScanner.ScanStartedHandler previous;
		SecurityScanner.ScanStartedHandler current = this.scanStarted;
		do
		{
			previous = current;
			SecurityScanner.ScanStartedHandler value = (SecurityScanner.ScanStartedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.ScanStartedHandler>(ref this.scanStarted, value, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Uses the same compare-and-swap loop as AddScanStarted, but with Delegate.Remove. Removing a
	/// handler that was never added leaves the list unchanged. Removing the last handler sets the
	/// field to null, which every raise site tests before invoking.
	/// </summary>
	public void RemoveScanStarted(SecurityScanner.ScanStartedHandler handler)
	{
		SecurityScanner.ScanStartedHandler previous;
		SecurityScanner.ScanStartedHandler current = this.scanStarted;
		do
		{
			previous = current;
			SecurityScanner.ScanStartedHandler value = (SecurityScanner.ScanStartedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.ScanStartedHandler>(ref this.scanStarted, value, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// ScanTypeStarted and the event pairs below follow the same compare-and-swap pattern.
	/// StartSecurityScan raises ScanTypeStarted just before each scan method runs and
	/// ScanTypeCompleted just after it returns, even if the scan logged an exception internally.
	/// </summary>
	public void AddScanTypeStarted(SecurityScanner.ScanTypeStartedHandler handler)
	{
		SecurityScanner.ScanTypeStartedHandler previous;
		SecurityScanner.ScanTypeStartedHandler current = this.scanTypeStarted;
		do
		{
			previous = current;
			SecurityScanner.ScanTypeStartedHandler value = (SecurityScanner.ScanTypeStartedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.ScanTypeStartedHandler>(ref this.scanTypeStarted, value, previous);
		}
		while (current != previous);
	}

	public void RemoveScanTypeStarted(SecurityScanner.ScanTypeStartedHandler handler)
	{
		SecurityScanner.ScanTypeStartedHandler previous;
		SecurityScanner.ScanTypeStartedHandler current = this.scanTypeStarted;
		do
		{
			previous = current;
			SecurityScanner.ScanTypeStartedHandler value = (SecurityScanner.ScanTypeStartedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.ScanTypeStartedHandler>(ref this.scanTypeStarted, value, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// itemScanning is raised by the per-entry helpers and context classes for each candidate
	/// examined. For the file scan it fires only on every second entry.
	/// </summary>
	public void AddItemScanning(SecurityScanner.ItemScanningHandler handler)
	{
		SecurityScanner.ItemScanningHandler previous;
		SecurityScanner.ItemScanningHandler current = this.itemScanning;
		do
		{
			previous = current;
			SecurityScanner.ItemScanningHandler value = (SecurityScanner.ItemScanningHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.ItemScanningHandler>(ref this.itemScanning, value, previous);
		}
		while (current != previous);
	}

	public void RemoveItemScanning(SecurityScanner.ItemScanningHandler handler)
	{
		SecurityScanner.ItemScanningHandler previous;
		SecurityScanner.ItemScanningHandler current = this.itemScanning;
		do
		{
			previous = current;
			SecurityScanner.ItemScanningHandler value = (SecurityScanner.ItemScanningHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.ItemScanningHandler>(ref this.itemScanning, value, previous);
		}
		while (current != previous);
	}

	public void AddScanTypeCompleted(SecurityScanner.ScanTypeCompletedHandler handler)
	{
		SecurityScanner.ScanTypeCompletedHandler previous;
		SecurityScanner.ScanTypeCompletedHandler current = this.scanTypeCompleted;
		do
		{
			previous = current;
			SecurityScanner.ScanTypeCompletedHandler value = (SecurityScanner.ScanTypeCompletedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.ScanTypeCompletedHandler>(ref this.scanTypeCompleted, value, previous);
		}
		while (current != previous);
	}

	public void RemoveScanTypeCompleted(SecurityScanner.ScanTypeCompletedHandler handler)
	{
		SecurityScanner.ScanTypeCompletedHandler previous;
		SecurityScanner.ScanTypeCompletedHandler current = this.scanTypeCompleted;
		do
		{
			previous = current;
			SecurityScanner.ScanTypeCompletedHandler value = (SecurityScanner.ScanTypeCompletedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.ScanTypeCompletedHandler>(ref this.scanTypeCompleted, value, previous);
		}
		while (current != previous);
	}

	public void AddScanCompleted(SecurityScanner.ScanCompletedHandler handler)
	{
		SecurityScanner.ScanCompletedHandler previous;
		SecurityScanner.ScanCompletedHandler current = this.scanCompleted;
		do
		{
			previous = current;
			SecurityScanner.ScanCompletedHandler value = (SecurityScanner.ScanCompletedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.ScanCompletedHandler>(ref this.scanCompleted, value, previous);
		}
		while (current != previous);
	}

	public void RemoveScanCompleted(SecurityScanner.ScanCompletedHandler handler)
	{
		SecurityScanner.ScanCompletedHandler previous;
		SecurityScanner.ScanCompletedHandler current = this.scanCompleted;
		do
		{
			previous = current;
			SecurityScanner.ScanCompletedHandler value = (SecurityScanner.ScanCompletedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.ScanCompletedHandler>(ref this.scanCompleted, value, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// resultFound is raised only from AddResult and AddFileResult, and only after a result has
	/// passed the stop check and the exclusion check.
	/// </summary>
	public void AddResultFound(SecurityScanner.ResultFoundHandler handler)
	{
		SecurityScanner.ResultFoundHandler previous;
		SecurityScanner.ResultFoundHandler current = this.resultFound;
		do
		{
			previous = current;
			SecurityScanner.ResultFoundHandler value = (SecurityScanner.ResultFoundHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.ResultFoundHandler>(ref this.resultFound, value, previous);
		}
		while (current != previous);
	}

	public void RemoveResultFound(SecurityScanner.ResultFoundHandler handler)
	{
		SecurityScanner.ResultFoundHandler previous;
		SecurityScanner.ResultFoundHandler current = this.resultFound;
		do
		{
			previous = current;
			SecurityScanner.ResultFoundHandler value = (SecurityScanner.ResultFoundHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.ResultFoundHandler>(ref this.resultFound, value, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// cleanStarted, itemCleaned and cleanCompleted are raised only during CleanFoundMalwares and
	/// its per-item CleanItem calls.
	/// </summary>
	public void AddCleanStarted(SecurityScanner.CleanStartedHandler handler)
	{
		SecurityScanner.CleanStartedHandler previous;
		SecurityScanner.CleanStartedHandler current = this.cleanStarted;
		do
		{
			previous = current;
			SecurityScanner.CleanStartedHandler value = (SecurityScanner.CleanStartedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.CleanStartedHandler>(ref this.cleanStarted, value, previous);
		}
		while (current != previous);
	}

	public void RemoveCleanStarted(SecurityScanner.CleanStartedHandler handler)
	{
		SecurityScanner.CleanStartedHandler previous;
		SecurityScanner.CleanStartedHandler current = this.cleanStarted;
		do
		{
			previous = current;
			SecurityScanner.CleanStartedHandler value = (SecurityScanner.CleanStartedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.CleanStartedHandler>(ref this.cleanStarted, value, previous);
		}
		while (current != previous);
	}

	public void AddItemCleaned(SecurityScanner.ItemCleanedHandler handler)
	{
		SecurityScanner.ItemCleanedHandler previous;
		SecurityScanner.ItemCleanedHandler current = this.itemCleaned;
		do
		{
			previous = current;
			SecurityScanner.ItemCleanedHandler value = (SecurityScanner.ItemCleanedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.ItemCleanedHandler>(ref this.itemCleaned, value, previous);
		}
		while (current != previous);
	}

	public void RemoveItemCleaned(SecurityScanner.ItemCleanedHandler handler)
	{
		SecurityScanner.ItemCleanedHandler previous;
		SecurityScanner.ItemCleanedHandler current = this.itemCleaned;
		do
		{
			previous = current;
			SecurityScanner.ItemCleanedHandler value = (SecurityScanner.ItemCleanedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.ItemCleanedHandler>(ref this.itemCleaned, value, previous);
		}
		while (current != previous);
	}

	public void AddCleanCompleted(SecurityScanner.CleanCompletedHandler handler)
	{
		SecurityScanner.CleanCompletedHandler previous;
		SecurityScanner.CleanCompletedHandler current = this.cleanCompleted;
		do
		{
			previous = current;
			SecurityScanner.CleanCompletedHandler value = (SecurityScanner.CleanCompletedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.CleanCompletedHandler>(ref this.cleanCompleted, value, previous);
		}
		while (current != previous);
	}

	public void RemoveCleanCompleted(SecurityScanner.CleanCompletedHandler handler)
	{
		SecurityScanner.CleanCompletedHandler previous;
		SecurityScanner.CleanCompletedHandler current = this.cleanCompleted;
		do
		{
			previous = current;
			SecurityScanner.CleanCompletedHandler value = (SecurityScanner.CleanCompletedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<SecurityScanner.CleanCompletedHandler>(ref this.cleanCompleted, value, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Tests each of the 13 flags once, so the result lies between 0 and 13. StartSecurityScan
	/// passes it to scanStarted as the total. With constructor defaults it is 4; enabling Chrome
	/// files as well makes it 5.
	/// </summary>
	public int CountEnabledScans()
	{
		int count = 0;
		if (this.IsFilesEnabled())
		{
			count++;
		}
		if (this.IsFoldersEnabled())
		{
			count++;
		}
		if (this.IsServicesEnabled())
		{
			count++;
		}
		if (this.IsSoftwaresEnabled())
		{
			count++;
		}
		if (this.IsProductsEnabled())
		{
			count++;
		}
		if (this.IsRegKeyValuesEnabled())
		{
			count++;
		}
		if (this.IsRegClsidsEnabled())
		{
			count++;
		}
		if (this.IsStartupTasksEnabled())
		{
			count++;
		}
		if (this.IsInternetExplorerEnabled())
		{
			count++;
		}
		if (this.IsFireFoxFilesEnabled())
		{
			count++;
		}
		if (this.IsFireFoxExtensionsEnabled())
		{
			count++;
		}
		if (this.IsChromeFilesEnabled())
		{
			count++;
		}
		if (this.IsChromeExtensionsEnabled())
		{
			count++;
		}
		return count;
	}

	/// <summary>
	/// Runs the enabled scans in this order: files, folders, services, registry values, CLSIDs,
	/// software, products, startup tasks, Firefox extensions, Firefox files, Chrome extensions,
	/// Chrome files, and Internet Explorer last. A pending cancellation between most steps skips
	/// every remaining scan, but the four browser scans run back to back with no check between
	/// them. The worker is passed by ref and only stored.
	/// </summary>
	public void StartSecurityScan(ref BackgroundWorker worker)
	{
		try
		{
			// A new loader and state object are created for every scan. The Scan methods and
			// per-entry helpers depend on databaseLoader and worker being set here. Calling them
			// before any StartSecurityScan makes their first use of those fields throw, and their
			// own catch blocks log it.
			this.databaseLoader = new ScanDatabaseLoader();
			this.signatureDatabase = new ScanState();
			this.worker = worker;
			this.ResetPause();
			// scanStarted receives the number of enabled scans before any counter is reset or any
			// scan begins.
			if (this.scanStarted != null)
			{
				this.scanStarted(this.CountEnabledScans());
			}
			this.fileCount = 0;
			this.folderCount = 0;
			this.scanCount = 0;
			this.fireFoxCount = 0;
			this.chromeCount = 0;
			// A new list replaces Results, so findings from the previous scan are gone from this
			// property. A caller that kept a reference to the old list still has it.
			this.Results = new List<ScanResult>();
			// The base folders are resolved once per scan and shared by the file, folder and
			// startup-folder scans. ScanFolders and ScanStartupFolders reload them only when the
			// field is still null.
			this.basePaths = PathHelper.GetBaseFolders(false);
			// Each cancellation check calls CancelAsync when a cancel is already pending and skips
			// every scan nested beneath it. The scans already finished keep their results in
			// Results.
			if (this.worker.CancellationPending)
			{
				this.worker.CancelAsync();
			}
			else
			{
				if (this.IsFilesEnabled())
				{
					if (this.scanTypeStarted != null)
					{
						this.scanTypeStarted(eSecScanType.Files);
					}
					this.ScanFiles();
					if (this.scanTypeCompleted != null)
					{
						this.scanTypeCompleted(eSecScanType.Files);
					}
				}
				if (this.worker.CancellationPending)
				{
					this.worker.CancelAsync();
				}
				else
				{
					if (this.IsFoldersEnabled())
					{
						if (this.scanTypeStarted != null)
						{
							this.scanTypeStarted(eSecScanType.Folders);
						}
						this.ScanFolders();
						if (this.scanTypeCompleted != null)
						{
							this.scanTypeCompleted(eSecScanType.Folders);
						}
					}
					if (this.worker.CancellationPending)
					{
						this.worker.CancelAsync();
					}
					else
					{
						if (this.IsServicesEnabled())
						{
							if (this.scanTypeStarted != null)
							{
								this.scanTypeStarted(eSecScanType.Services);
							}
							this.ScanServices();
							if (this.scanTypeCompleted != null)
							{
								this.scanTypeCompleted(eSecScanType.Services);
							}
						}
						if (this.worker.CancellationPending)
						{
							this.worker.CancelAsync();
						}
						else
						{
							if (this.IsRegKeyValuesEnabled())
							{
								if (this.scanTypeStarted != null)
								{
									this.scanTypeStarted(eSecScanType.RegKeyVal);
								}
								this.ScanRegKeyValues();
								if (this.scanTypeCompleted != null)
								{
									this.scanTypeCompleted(eSecScanType.RegKeyVal);
								}
							}
							if (this.worker.CancellationPending)
							{
								this.worker.CancelAsync();
							}
							else
							{
								if (this.IsRegClsidsEnabled())
								{
									if (this.scanTypeStarted != null)
									{
										this.scanTypeStarted(eSecScanType.RegCLSID);
									}
									this.ScanRegClsids();
									if (this.scanTypeCompleted != null)
									{
										this.scanTypeCompleted(eSecScanType.RegCLSID);
									}
								}
								if (this.worker.CancellationPending)
								{
									this.worker.CancelAsync();
								}
								else
								{
									if (this.IsSoftwaresEnabled())
									{
										if (this.scanTypeStarted != null)
										{
											this.scanTypeStarted(eSecScanType.Softwares);
										}
										this.ScanSoftwares();
										if (this.scanTypeCompleted != null)
										{
											this.scanTypeCompleted(eSecScanType.Softwares);
										}
									}
									if (this.worker.CancellationPending)
									{
										this.worker.CancelAsync();
									}
									else
									{
										if (this.IsProductsEnabled())
										{
											if (this.scanTypeStarted != null)
											{
												this.scanTypeStarted(eSecScanType.Products);
											}
											this.ScanProducts();
											if (this.scanTypeCompleted != null)
											{
												this.scanTypeCompleted(eSecScanType.Products);
											}
										}
										if (this.worker.CancellationPending)
										{
											this.worker.CancelAsync();
										}
										else
										{
											if (this.IsStartupTasksEnabled())
											{
												if (this.scanTypeStarted != null)
												{
													this.scanTypeStarted(eSecScanType.Startuptasks);
												}
												this.ScanStartupTasks();
												if (this.scanTypeCompleted != null)
												{
													this.scanTypeCompleted(eSecScanType.Startuptasks);
												}
											}
											if (this.worker.CancellationPending)
											{
												this.worker.CancelAsync();
											}
											else
											{
												if (this.IsFireFoxExtensionsEnabled())
												{
													if (this.scanTypeStarted != null)
													{
														this.scanTypeStarted(eSecScanType.FireFoxExtensions);
													}
													this.ScanFireFoxExtensions();
													if (this.scanTypeCompleted != null)
													{
														this.scanTypeCompleted(eSecScanType.FireFoxExtensions);
													}
												}
												// No cancellation check separates the browser scans.
												// Each browser per-entry helper tests
												// CancellationPending itself, so a pending cancel
												// makes these scans skip their entries instead of
												// being bypassed.
												if (this.IsFireFoxFilesEnabled())
												{
													if (this.scanTypeStarted != null)
													{
														this.scanTypeStarted(eSecScanType.FireFoxFiles);
													}
													this.ScanFireFoxFiles();
													if (this.scanTypeCompleted != null)
													{
														this.scanTypeCompleted(eSecScanType.FireFoxFiles);
													}
												}
												if (this.IsChromeExtensionsEnabled())
												{
													if (this.scanTypeStarted != null)
													{
														this.scanTypeStarted(eSecScanType.ChromeExtensions);
													}
													this.ScanChromeExtensions();
													if (this.scanTypeCompleted != null)
													{
														this.scanTypeCompleted(eSecScanType.ChromeExtensions);
													}
												}
												if (this.IsChromeFilesEnabled())
												{
													if (this.scanTypeStarted != null)
													{
														this.scanTypeStarted(eSecScanType.ChromeFiles);
													}
													this.ScanChromeFiles();
													if (this.scanTypeCompleted != null)
													{
														this.scanTypeCompleted(eSecScanType.ChromeFiles);
													}
												}
												if (this.worker.CancellationPending)
												{
													this.worker.CancelAsync();
												}
												else
												{
													// The Internet Explorer scan still sits behind one
													// last cancellation check, so a cancel raised during
													// the browser scans prevents it.
													if (this.IsInternetExplorerEnabled())
													{
														if (this.scanTypeStarted != null)
														{
															this.scanTypeStarted(eSecScanType.IEUrls);
														}
														this.ScanInternetExplorer();
														if (this.scanTypeCompleted != null)
														{
															this.scanTypeCompleted(eSecScanType.IEUrls);
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			// Only an exception escaping a scan method reaches here, because most scans catch and
			// log their own errors. The finally block below still raises scanCompleted.
			AppContext.Log.Write("cMScanner|StartSecurityScan", ex);
		}
		finally
		{
			// Runs after success, cancellation or a logged exception alike, so subscribers always
			// get exactly one completion call per StartSecurityScan.
			if (this.scanCompleted != null)
			{
				this.scanCompleted();
			}
		}
	}

	/// <summary>
	/// Splits the path into its directory and final name before building the result. For example,
	/// "C:\Tools\bad.exe" gives Directory "C:\Tools" and FileName "bad.exe". A folder path such as
	/// "C:\Data\BadDir" gives Directory "C:\Data" and FileName "BadDir". Every caller here passes
	/// null for displayName.
	/// </summary>
	private void AddFileResult(string path, eSubTypes subType, eSecScanType scanType, string displayName)
	{
		// When IsStopped(true) returns true, nothing is recorded at all.
		if (!this.IsStopped(true))
		{
			string directoryName = Path.GetDirectoryName(path);
			string fileName = Path.GetFileName(path);
			ScanResult scanResult = new ScanResult
			{
				FileName = fileName,
				Directory = directoryName,
				secScanType = scanType,
				DisplayName = displayName,
				SubCategory = subType
			};
			// When IsExcluded returns true, the result is dropped and no resultFound event is raised.
			if (!AppContext.Exclusions.IsExcluded(scanResult))
			{
				this.Results.Add(scanResult);
				if (this.resultFound != null)
				{
					this.resultFound(scanType);
				}
			}
		}
	}

	/// <summary>
	/// Used for results that arrive already built, such as those from CheckRegistryExists. It
	/// applies the same stop and exclusion checks as AddFileResult without touching the result's
	/// fields.
	/// </summary>
	private void AddResult(ScanResult result, eSecScanType scanType)
	{
		if (!this.IsStopped(true))
		{
			if (!AppContext.Exclusions.IsExcluded(result))
			{
				this.Results.Add(result);
				if (this.resultFound != null)
				{
					this.resultFound(scanType);
				}
			}
		}
	}

	/// <summary>
	/// Builds candidates as the product of base folders and database file names. For example, 2
	/// base folders and 3 names give 6 candidate paths, and ScanFileEntry checks each one. The
	/// method returns false on every path; hits are reported only through Results and resultFound.
	/// </summary>
	public bool ScanFiles()
	{
		SecurityScanner.FileScanContext context = new SecurityScanner.FileScanContext();
		context.Scanner = this;
		context.Candidates = null;
		try
		{
			// The return value of FillDataFromDb is not checked. If FileNames ends up null, the
			// Select in AddCandidates throws, and the whole file scan is logged and abandoned.
			this.databaseLoader.FillDataFromDb<string>(ref this.FileNames, eSecScanType.Files, false, "");
			context.Candidates = new List<string>();
			this.basePaths.ForEach(new Action<string>(context.AddCandidates));
			context.Candidates.ForEach(new Action<string>(this.ScanFileEntry));
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|FileScan", ex);
		}
		return false;
	}

	/// <summary>
	/// Has the same shape as ScanFiles, applied to folders. The basePaths guard lets it run even
	/// when the field has not been set, and finally drops the candidate list once the walk ends.
	/// </summary>
	public bool ScanFolders()
	{
		SecurityScanner.FolderScanContext context = new SecurityScanner.FolderScanContext();
		context.Scanner = this;
		context.Candidates = null;
		try
		{
			this.databaseLoader.FillDataFromDb<string>(ref this.FolderNames, eSecScanType.Folders, false, "");
			if (this.basePaths == null)
			{
				this.basePaths = PathHelper.GetBaseFolders(false);
			}
			context.Candidates = new List<string>();
			this.basePaths.ForEach(new Action<string>(context.AddCandidates));
			context.Candidates.ForEach(new Action<string>(this.ScanFolderEntry));
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("FolderScan", ex);
		}
		finally
		{
			context.Candidates = null;
		}
		return false;
	}

	/// <summary>
	/// Reads the installed services once into the context before walking the database names, so
	/// every name is compared against the same snapshot. The snapshot is released in finally.
	/// </summary>
	public bool ScanServices()
	{
		SecurityScanner.ServiceScanContext context = new SecurityScanner.ServiceScanContext();
		context.Scanner = this;
		context.Services = null;
		try
		{
			this.databaseLoader.FillDataFromDb<string>(ref this.ServiceNames, eSecScanType.Services, false, "");
			context.Services = ServiceInfo.GetInstalledServices().ToList<ServiceInfo>();
			this.ServiceNames.ForEach(new Action<string>(context.ScanService));
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|ServiceScan", ex);
		}
		finally
		{
			context.Services = null;
		}
		return false;
	}

	/// <summary>
	/// Each database entry carries both the root and the key path in one string.
	/// ScanRegKeyValueEntry splits it and checks it in the default view only.
	/// </summary>
	public bool ScanRegKeyValues()
	{
		try
		{
			this.databaseLoader.FillDataFromDb<string>(ref this.RegKeyValNames, eSecScanType.RegKeyVal, false, "");
			this.RegKeyValNames.ForEach(new Action<string>(this.ScanRegKeyValueEntry));
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("RegKeyValScan", ex);
		}
		return false;
	}

	/// <summary>
	/// Each CLSID name is looked up under several location lists by ScanRegClsidEntry. The
	/// per-entry helper catches and logs its own errors, so one bad entry does not end the walk.
	/// </summary>
	public bool ScanRegClsids()
	{
		try
		{
			this.databaseLoader.FillDataFromDb<string>(ref this.RegClsidNames, eSecScanType.RegCLSID, false, "");
			this.RegClsidNames.ForEach(new Action<string>(this.ScanRegClsidEntry));
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|RegKeyValScan", ex);
		}
		return false;
	}

	/// <summary>
	/// Products are checked only under local-machine locations, plus their 32-bit view on X64, by
	/// ScanProductEntry.
	/// </summary>
	public bool ScanProducts()
	{
		try
		{
			this.databaseLoader.FillDataFromDb<string>(ref this.ProductNames, eSecScanType.Products, false, "");
			this.ProductNames.ForEach(new Action<string>(this.ScanProductEntry));
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|ProductScanner|", ex);
		}
		return false;
	}

	/// <summary>
	/// Software names are checked under current-user and local-machine locations, plus the 32-bit
	/// local-machine view on X64, by ScanSoftwareEntry.
	/// </summary>
	public bool ScanSoftwares()
	{
		try
		{
			this.databaseLoader.FillDataFromDb<string>(ref this.SoftwareNames, eSecScanType.Softwares, false, "");
			this.SoftwareNames.ForEach(new Action<string>(this.ScanSoftwareEntry));
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|SoftwareEntryScanner|", ex);
		}
		return false;
	}

	/// <summary>
	/// Loads the live startup entries into startupManager, then passes the manager's own
	/// StartupItems list to ScanStartupItems with flag true.
	/// </summary>
	public bool ScanStartupTasks()
	{
		try
		{
			this.startupManager.LoadStartupItems(true, false);
			List<cStartupItem> items = this.startupManager.StartupItems;
			this.ScanStartupItems(ref items, true);
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|StartupScanner|", ex);
		}
		return false;
	}

	/// <summary>
	/// Reads the StartupTask table as a dictionary from id to name list and flattens it into
	/// context.Items through AddEntryItems. The All walk stops at the first false that
	/// AddEntryItems returns. The caller's list is replaced only when ReadNames returns true; on
	/// false or on an exception it keeps its previous value.
	/// </summary>
	private void LoadStartupItemsFromDatabase(ref List<string> items)
	{
		SecurityScanner.StartupDbContext context = new SecurityScanner.StartupDbContext();
		Dictionary<int, List<string>> dictionary = null;
		StartupDatabase database = null;
		context.Items = null;
		try
		{
			database = new StartupDatabase();
			context.Items = new List<string>();
			dictionary = new Dictionary<int, List<string>>();
			if (database.ReadNames<Dictionary<int, List<string>>>(ref dictionary, cEnumsAll.eDatabaseUpdateTables.StartupTask))
			{
				if (dictionary.Count > 0)
				{
					dictionary.All(new Func<KeyValuePair<int, List<string>>, bool>(context.AddEntryItems));
				}
				// ConvertAll builds a separate lowercased list, for example "Updater.EXE" becomes
				// "updater.exe". Because it is a separate list, clearing context.Items in finally
				// does not empty the list handed back to the caller.
				items = new List<string>(context.Items.ConvertAll<string>((string x) => x.ToLower()));
				CacheHelper.ReleaseMemory();
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("SecurityScanner|LoadStartupItemFromDatabase|", ex);
		}
		finally
		{
			dictionary = null;
			database = null;
			context.Items = null;
		}
	}

	/// <summary>
	/// Mirrors LoadStartupItemsFromDatabase, but reads the FolderNames table and writes the
	/// lowercased names into the given folder list.
	/// </summary>
	private void LoadStartupFoldersFromDatabase(ref List<string> folders)
	{
		SecurityScanner.StartupFolderDbContext context = new SecurityScanner.StartupFolderDbContext();
		Dictionary<int, List<string>> dictionary = null;
		StartupDatabase database = null;
		context.Items = null;
		try
		{
			database = new StartupDatabase();
			context.Items = new List<string>();
			dictionary = new Dictionary<int, List<string>>();
			if (database.ReadNames<Dictionary<int, List<string>>>(ref dictionary, cEnumsAll.eDatabaseUpdateTables.FolderNames))
			{
				if (dictionary.Count > 0)
				{
					dictionary.All(new Func<KeyValuePair<int, List<string>>, bool>(context.AddEntryItems));
				}
				folders = new List<string>(context.Items.ConvertAll<string>((string x) => x.ToLower()));
				CacheHelper.ReleaseMemory();
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("SecurityScanner|LoadStartupFolderFromDatabase|", ex);
		}
		finally
		{
			dictionary = null;
			database = null;
			context.Items = null;
		}
	}

	/// <summary>
	/// StartupItemNames is reloaded from the startup database before the items are walked, so each
	/// run sees the current table. The same item list then goes through the folder check in
	/// ScanStartupFolders.
	/// </summary>
	public void ScanStartupItems(ref List<cStartupItem> startupItems, bool flag)
	{
		SecurityScanner.StartupScanContext context = new SecurityScanner.StartupScanContext();
		context.Flag = flag;
		context.Scanner = this;
		try
		{
			this.LoadStartupItemsFromDatabase(ref this.StartupItemNames);
			startupItems.ForEach(new Action<cStartupItem>(context.ScanStartupItem));
			// The folder check is always called with true, whatever value was passed for flag.
			this.ScanStartupFolders(startupItems, true);
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|ScanStartItems|", ex);
		}
	}

	/// <summary>
	/// Builds the folder paths from every base folder, then reports each startup item whose
	/// location passes the folder filter.
	/// </summary>
	public bool ScanStartupFolders(List<cStartupItem> startupItems, bool flag)
	{
		SecurityScanner.StartupFolderScanContext context = new SecurityScanner.StartupFolderScanContext();
		context.Flag = flag;
		context.Scanner = this;
		context.Paths = null;
		try
		{
			if (this.basePaths == null)
			{
				this.basePaths = PathHelper.GetBaseFolders(false);
			}
			// If the folder scan already ran during this scan, FolderNames already holds that
			// scan's list, and the startup FolderNames table is not read at all.
			if (this.FolderNames == null)
			{
				this.LoadStartupFoldersFromDatabase(ref this.FolderNames);
			}
			context.Paths = new List<string>();
			this.basePaths.ForEach(new Action<string>(context.AddFolders));
			// Only the startup items that pass the folder filter are handed on to ReportStartupItem.
			startupItems.Where(new Func<cStartupItem, bool>(context.IsInListedFolder)).All(new Func<cStartupItem, bool>(context.ReportStartupItem));
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|StartupFolderScanner|", ex);
		}
		finally
		{
			context.Paths = null;
		}
		return false;
	}

	/// <summary>
	/// Task-schedule and startup-folder items keep their path in FileName. Both registry startup
	/// types map Location to Key and ValueName to Value. Every mapped result is tagged Startuptasks
	/// and Sec_Startup, which later routes it to DeleteStartup during cleaning.
	/// </summary>
	public ScanResult ToScanResult(cStartupItem item)
	{
		ScanResult scanResult = null;
		switch (item.StartupType)
		{
		case eStartupType.TaskSchedule:
			scanResult = new ScanResult
			{
				StartupName = item.Name,
				FileName = item.Path,
				StartupType = eStartupType.TaskSchedule
			};
			break;
		case eStartupType.RegistryDefault_64_32_view:
			scanResult = new ScanResult
			{
				StartupName = item.Name,
				Key = item.Location,
				Value = item.ValueName,
				StartupType = eStartupType.RegistryDefault_64_32_view
			};
			break;
		case eStartupType.Registry32View:
			scanResult = new ScanResult
			{
				StartupName = item.Name,
				Key = item.Location,
				Value = item.ValueName,
				StartupType = eStartupType.Registry32View
			};
			break;
		case eStartupType.StartupFolder:
			scanResult = new ScanResult
			{
				StartupName = item.Name,
				FileName = item.Path,
				StartupType = eStartupType.StartupFolder
			};
			break;
		}
		scanResult.secScanType = eSecScanType.Startuptasks;
		scanResult.SubCategory = eSubTypes.Sec_Startup;
		return scanResult;
	}

	/// <summary>
	/// Builds candidates from each Firefox profile folder. In finally it nulls
	/// FireFoxExtensionNames, so the name list does not outlive the run and is filled again at the
	/// start of the next one.
	/// </summary>
	public void ScanFireFoxExtensions()
	{
		SecurityScanner.FireFoxScanContext context = new SecurityScanner.FireFoxScanContext();
		context.Scanner = this;
		context.Candidates = null;
		try
		{
			this.databaseLoader.FillDataFromDb<string>(ref this.FireFoxExtensionNames, eSecScanType.FireFoxExtensions, false, "");
			context.Candidates = new List<string>();
			PathHelper.GetFirefoxProfileFolders().ForEach(new Action<string>(context.AddExtensionCandidates));
			context.Candidates.ForEach(new Action<string>(this.ScanFireFoxExtensionEntry));
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|ScanFireFoxExtensions|", ex);
		}
		finally
		{
			context.Candidates = null;
			this.FireFoxExtensionNames = null;
		}
	}

	/// <summary>
	/// Has the same shape as the extension scan but uses AddFileCandidates. The fireFoxCount
	/// counter continues from the extension scan because both per-entry helpers increment it.
	/// </summary>
	public void ScanFireFoxFiles()
	{
		SecurityScanner.FireFoxFilesContext context = new SecurityScanner.FireFoxFilesContext();
		context.Scanner = this;
		context.Candidates = null;
		try
		{
			this.databaseLoader.FillDataFromDb<string>(ref this.FireFoxFileNames, eSecScanType.FireFoxFiles, false, "");
			context.Candidates = new List<string>();
			PathHelper.GetFirefoxProfileFolders().ForEach(new Action<string>(context.AddFileCandidates));
			context.Candidates.ForEach(new Action<string>(this.ScanFireFoxFileEntry));
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|FireFoxFilesScan|", ex);
		}
		finally
		{
			context.Candidates = null;
			this.FireFoxFileNames = null;
		}
	}

	/// <summary>
	/// Candidates from each Chrome profile are checked with FolderExists by
	/// ScanChromeExtensionEntry. CleanItem therefore removes these findings with DeleteFolder.
	/// </summary>
	private void ScanChromeExtensions()
	{
		SecurityScanner.ChromeExtensionScanContext context = new SecurityScanner.ChromeExtensionScanContext();
		context.Scanner = this;
		context.Candidates = null;
		try
		{
			this.databaseLoader.FillDataFromDb<string>(ref this.ChromeExtensionNames, eSecScanType.ChromeExtensions, false, "");
			context.Candidates = new List<string>();
			PathHelper.GetChromeProfileFolders().ForEach(new Action<string>(context.AddCandidates));
			context.Candidates.ForEach(new Action<string>(this.ScanChromeExtensionEntry));
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|ScanFireFoxExtensions|", ex);
		}
		finally
		{
			context.Candidates = null;
			this.ChromeExtensionNames = null;
		}
	}

	/// <summary>
	/// Here the candidates are filled by the closure's AddFileCandidate during AddCandidates
	/// instead of through AddRange. Each candidate is then checked with FileExists.
	/// </summary>
	private void ScanChromeFiles()
	{
		SecurityScanner.ChromeFileScanContext context = new SecurityScanner.ChromeFileScanContext();
		context.Scanner = this;
		context.Candidates = null;
		try
		{
			this.databaseLoader.FillDataFromDb<string>(ref this.ChromeFileNames, eSecScanType.ChromeFiles, false, "");
			context.Candidates = new List<string>();
			PathHelper.GetChromeProfileFolders().ForEach(new Action<string>(context.AddCandidates));
			context.Candidates.ForEach(new Action<string>(this.ScanChromeFileEntry));
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|ChromeFilesScan|", ex);
		}
		finally
		{
			context.Candidates = null;
			this.ChromeFileNames = null;
		}
	}

	/// <summary>
	/// Builds one regular expression from all database URLs and searches start-page-like values
	/// under current user, local machine, and the local-machine 32-bit view on X64. It returns
	/// false early when FillDataFromDb reports failure, and false otherwise as well.
	/// </summary>
	public bool ScanInternetExplorer()
	{
		try
		{
			SecurityScanner.InternetExplorerScanContext context = new SecurityScanner.InternetExplorerScanContext();
			context.Scanner = this;
			if (!this.databaseLoader.FillDataFromDb<string>(ref this.IeUrls, eSecScanType.IEUrls, false, ""))
			{
				return false;
			}
			context.Pattern = "";
			this.IeUrls.ForEach(new Action<string>(context.AppendPattern));
			// Drops the trailing "|". For example, the URLs "a.com" and "b.net" give
			// "^.*(a\.com).*$|^.*(b\.net).*$". If the list is empty, Pattern is "", Substring(0,
			// -1) throws, the exception is logged, and the scan ends with no results.
			context.Pattern = context.Pattern.Substring(0, context.Pattern.Length - 1);
			context.UrlRegex = new Regex(context.Pattern);
			// None of the alternatives is anchored at the start, so this matches any value name
			// containing "page", "url", "start" or "search", for example "start page" or
			// "search_url".
			context.ValueNameRegex = new Regex(".*?page.*?$|.*?url.*?$|.*page.*?$|.*start.*?$|.*search.*?$", RegexOptions.Compiled);
			// Binds ScanKey to ScanKeyValues so that the three per-root entry points share one
			// routine and differ only in root and view flag.
			context.ScanKey = new Action<cRegMainLight.ROOT_KEY, string, RegistryFlagsHolder.RegistryFlags>(context.ScanKeyValues);
			RegistryLocations.IePageKeysCurrentUser.ForEach(new Action<string>(context.ScanCurrentUserKey));
			RegistryLocations.IePageKeysLocalMachine.ForEach(new Action<string>(context.ScanLocalMachineKey));
			// The 32-bit view locations are scanned only when GetWindowsArchitecture() returns X64. The same guard
			// appears in every scan that has a 32-bit location list.
			if (SizeFormatter.GetWindowsArchitecture() == cEnumsAll.ProcessorArchitecture.X64)
			{
				RegistryLocations.IePageKeysLocalMachine32.ForEach(new Action<string>(context.ScanLocalMachine32Key));
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|InternetExplorerScanner|", ex);
		}
		return false;
	}

	/// <summary>
	/// Tries one database entry under every location in the list, using one root and one view. The
	/// flag is KEY_WOW64_64KEY by default and KEY_WOW64_32KEY when use32BitView is true, and
	/// CheckRegistryExists uses that flag to choose how it opens the key.
	/// </summary>
	public void CheckRegistryLocations(List<string> locations, eSecScanType scanType, eSubTypes subType, cRegMainLight.ROOT_KEY root, string entry, bool use32BitView)
	{
		SecurityScanner.RegistryScanContext context = new SecurityScanner.RegistryScanContext();
		context.ScanType = scanType;
		context.SubType = subType;
		context.Root = root;
		context.Entry = entry;
		context.Scanner = this;
		context.Flags = RegistryFlagsHolder.RegistryFlags.KEY_WOW64_64KEY;
		if (use32BitView)
		{
			context.Flags = RegistryFlagsHolder.RegistryFlags.KEY_WOW64_32KEY;
		}
		locations.ForEach(new Action<string>(context.CheckLocation));
	}

	/// <summary>
	/// Accepts either "key" or "key|value". For example, "Software\Foo|Run" checks value "Run"
	/// under key "Software\Foo". "A|B|C" uses only A and B. "Software\Foo|" yields an empty value
	/// name and becomes a key-only check. With the 32-bit flag the key is opened through
	/// RegistryHelper and the result is marked Registry32BitView; any other flag goes through
	/// cRegMainLight, and the result carries no 32-bit mark.
	/// </summary>
	public void CheckRegistryExists(cRegMainLight.ROOT_KEY root, string entry, eSecScanType scanType, eSubTypes subType, RegistryFlagsHolder.RegistryFlags flags)
	{
		try
		{
			if (this.worker.CancellationPending)
			{
				this.worker.CancelAsync();
			}
			else
			{
				string keyPath = entry;
				string valueName = string.Empty;
				if (entry.IndexOf('|') > -1)
				{
					string[] array = entry.Split(new char[]
					{
						'|'
					});
					keyPath = array[0];
					valueName = array[1];
				}
				if (flags == RegistryFlagsHolder.RegistryFlags.KEY_WOW64_32KEY)
				{
					RegistryKey registryKey = RegistryHelper.OpenHive(AppContext.Utilities.GetHive(root), RegistryHelper.RegistryViewKind.Registry32).OpenSubKey(keyPath, false);
					if (string.IsNullOrEmpty(valueName))
					{
						if (registryKey != null)
						{
							ScanResult keyResult = new ScanResult
							{
								Root = root,
								Key = keyPath,
								secScanType = scanType,
								SubCategory = subType,
								Registry32BitView = true
							};
							this.AddResult(keyResult, scanType);
						}
					}
					else if (registryKey != null && registryKey.GetValue(valueName) != null)
					{
						ScanResult valueResult = new ScanResult
						{
							Root = root,
							Key = keyPath,
							Value = valueName,
							secScanType = scanType,
							SubCategory = subType,
							Registry32BitView = true
						};
						this.AddResult(valueResult, scanType);
					}
					registryKey?.Close();
					registryKey = null;
				}
				else if (string.IsNullOrEmpty(valueName))
				{
					if (this.registry.KeyExists(root, keyPath))
					{
						ScanResult keyResult = new ScanResult
						{
							Root = root,
							Key = keyPath,
							secScanType = scanType,
							SubCategory = subType
						};
						this.AddResult(keyResult, scanType);
					}
				}
				else if (this.registry.ValueExists(root, keyPath, valueName))
				{
					ScanResult valueResult = new ScanResult
					{
						Root = root,
						Key = keyPath,
						Value = valueName,
						secScanType = scanType,
						SubCategory = subType
					};
					this.AddResult(valueResult, scanType);
				}
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|CheckRegistryExists", ex);
		}
	}

	/// <summary>
	/// Raises cleanStarted with the number of results, then walks them with All, so cleaning stops
	/// at the first item whose CleanItem returns false. cleanCompleted fires in finally with
	/// AppContext.CleanCanceled, not with this scanner's own cleanCancelled flag.
	/// </summary>
	public void CleanFoundMalwares(IEnumerable<ScanResult> results, ref int count)
	{
		SecurityScanner.CleanContext context = new SecurityScanner.CleanContext();
		context.Scanner = this;
		context.Counter = 0;
		try
		{
			if (this.cleanStarted != null)
			{
				this.cleanStarted(true, (results != null) ? results.Count<ScanResult>() : 0);
			}
			results.All(new Func<ScanResult, bool>(context.CleanItem));
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|CleanFoundMalwares", ex);
		}
		finally
		{
			if (this.cleanCompleted != null)
			{
				this.cleanCompleted(AppContext.CleanCanceled);
			}
		}
	}

	/// <summary>
	/// Rebuilds a cStartupItem from the stored result and hands it to
	/// startupManager.RemoveStartupItem. Its answer is returned, or false when an exception is
	/// logged.
	/// </summary>
	public bool DeleteStartup(ScanResult result)
	{
		bool deleted = false;
		cStartupItem startupItem = null;
		try
		{
			switch (result.StartupType)
			{
			case eStartupType.TaskSchedule:
				startupItem = new cStartupItem
				{
					StartupType = result.StartupType,
					Name = result.StartupName,
					Location = eStartupType.TaskSchedule.ToString(),
					Path = result.FullPath
				};
				break;
			case eStartupType.RegistryDefault_64_32_view:
			case eStartupType.Registry32View:
				startupItem = new cStartupItem
				{
					StartupType = result.StartupType,
					Name = result.StartupName,
					ValueName = result.Value,
					Location = string.Format("{0}\\{1}", result.Root, result.Key),
					Path = result.FullPath
				};
				break;
			case eStartupType.StartupFolder:
				startupItem = new cStartupItem
				{
					StartupType = result.StartupType,
					Name = result.StartupName,
					Location = eStartupType.TaskSchedule.ToString(),
					Path = result.FullPath
				};
				break;
			case eStartupType.None:
				break;
			}
			deleted = this.startupManager.RemoveStartupItem(startupItem, false, true);
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|DeleteStartup failed", ex);
		}
		return deleted;
	}

	/// <summary>
	/// Handles three cases. With no Value, the key tree is deleted. With a Value and Data, the
	/// value is overwritten with BlankPageUrl. With a Value and no Data, the value is deleted. The
	/// method returns true whenever no exception occurs, including when the key cannot be opened
	/// and nothing is changed.
	/// </summary>
	public bool DeleteRegistry(ScanResult result)
	{
		bool deleted = false;
		RegistryKey registryKey = null;
		try
		{
			// The 32-bit view is used only when GetWindowsArchitecture() returns X64 and the result was found in that
			// view. Every other result is reopened through OpenRootKey in the default view.
			if (SizeFormatter.GetWindowsArchitecture() == cEnumsAll.ProcessorArchitecture.X64 && result.Registry32BitView)
			{
				registryKey = RegistryHelper.OpenHive(AppContext.Utilities.GetHive(result.Root), result.Registry32BitView ? RegistryHelper.RegistryViewKind.Registry32 : RegistryHelper.RegistryViewKind.Registry64).OpenSubKey(result.Key, true);
			}
			else
			{
				registryKey = AppContext.Utilities.OpenRootKey(result.Root).OpenSubKey(result.Key, true);
			}
			if (registryKey != null)
			{
				if (string.IsNullOrEmpty(result.Value))
				{
					registryKey.DeleteSubKeyTree("");
				}
				else if (!string.IsNullOrEmpty(result.Value) && !string.IsNullOrEmpty(result.Data))
				{
					// The value is kept but its data is replaced, by default with "about:blank".
					// This case applies to results that carry Data.
					registryKey.SetValue(result.Value, this.BlankPageUrl);
				}
				else if (!string.IsNullOrEmpty(result.Value))
				{
					registryKey.DeleteValue(result.Value);
				}
				else
				{
					AppContext.Log.Write("cMScanner|DeleteRegistry unknown case {0}\\{1}\\{2}", new object[]
					{
						result.Root,
						result.Key,
						result.Value
					});
				}
			}
			// Reached both after a change and when registryKey was null. Only an exception leaves
			// deleted false.
			deleted = true;
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|DeleteRegistry failed", ex);
		}
		finally
		{
			registryKey?.Close();
		}
		return deleted;
	}

	/// <summary>
	/// fileCount runs across the whole file scan and is reset by StartSecurityScan. itemScanning
	/// fires only on even counts: the first candidate is silent, the second is reported, and so on.
	/// Every candidate is still checked with FileExists.
	/// </summary>
	private void ScanFileEntry(string path)
	{
		try
		{
			if (this.worker.CancellationPending)
			{
				this.worker.CancelAsync();
			}
			else
			{
				this.fileCount++;
				if (this.fileCount % 2 == 0 && this.itemScanning != null)
				{
					this.itemScanning(path, eSecScanType.Files);
				}
				if (PathHelper.FileExists(path))
				{
					this.AddFileResult(path, eSubTypes.Sec_File_Folders, eSecScanType.Files, null);
				}
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|FileScan|baseloop", ex);
		}
	}

	/// <summary>
	/// A folder is reported only when it exists and directly contains at least one file.
	/// Directory.GetFiles looks at the top level only, so an empty folder, or one whose files all
	/// sit in subfolders, is not reported.
	/// </summary>
	private void ScanFolderEntry(string path)
	{
		try
		{
			if (this.worker.CancellationPending)
			{
				this.worker.CancelAsync();
			}
			else
			{
				this.folderCount++;
				if (this.itemScanning != null)
				{
					this.itemScanning(path, eSecScanType.Folders);
				}
				if (PathHelper.FolderExists(path))
				{
					if (Directory.GetFiles(path).LongCount<string>() > 0L)
					{
						this.AddFileResult(path, eSubTypes.Sec_File_Folders, eSecScanType.Folders, null);
					}
				}
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|FolderScan|baseloop", ex);
		}
	}

	private void ScanRegKeyValueEntry(string entry)
	{
		try
		{
			if (this.worker.CancellationPending)
			{
				this.worker.CancelAsync();
			}
			else
			{
				// Splits the entry at its first backslash. For example,
				// "HKEY_CURRENT_USER\Software\Foo|Run" gives root name "HKEY_CURRENT_USER" and key
				// path "Software\Foo|Run", which CheckRegistryExists then splits at the pipe. An
				// entry with no backslash makes Substring(0, -1) throw; the catch logs it and
				// skips only that entry.
				string rootName = entry.Substring(0, entry.IndexOf("\\"));
				cRegMainLight.ROOT_KEY root = cRegMainLight.ParseRoot(rootName);
				string keyPath = entry.Substring(entry.IndexOf("\\") + 1);
				this.CheckRegistryExists(root, keyPath, eSecScanType.RegKeyVal, eSubTypes.Sec_Registry, RegistryFlagsHolder.RegistryFlags.KEY_WOW64_64KEY);
				// itemScanning fires after the existence check, whether or not anything was found.
				if (this.itemScanning != null)
				{
					this.itemScanning(entry, eSecScanType.RegKeyVal);
				}
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|RegKeyValScan|base loop", ex);
		}
	}

	private void ScanRegClsidEntry(string entry)
	{
		try
		{
			if (this.worker.CancellationPending)
			{
				this.worker.CancelAsync();
			}
			else
			{
				// Each CLSID entry is looked up under the current-user and local-machine
				// locations. The 32-bit location is added only when GetWindowsArchitecture() returns X64.
				this.CheckRegistryLocations(RegistryLocations.ClsidKeysCurrentUser, eSecScanType.RegCLSID, eSubTypes.Sec_Registry, cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER, entry, false);
				this.CheckRegistryLocations(RegistryLocations.ClsidKeysLocalMachine, eSecScanType.RegCLSID, eSubTypes.Sec_Registry, cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE, entry, false);
				if (SizeFormatter.GetWindowsArchitecture() == cEnumsAll.ProcessorArchitecture.X64)
				{
					this.CheckRegistryLocations(RegistryLocations.ClsidKeysLocalMachine32, eSecScanType.RegCLSID, eSubTypes.Sec_Registry, cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE, entry, true);
				}
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|RegKeyValScan|base loop", ex);
		}
	}

	private void ScanProductEntry(string entry)
	{
		try
		{
			if (this.worker.CancellationPending)
			{
				this.worker.CancelAsync();
			}
			else
			{
				// Unlike CLSIDs and software, products are never looked up under the current user.
				this.CheckRegistryLocations(RegistryLocations.ProductKeysLocalMachine, eSecScanType.Products, eSubTypes.Sec_Softwares, cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE, entry, false);
				if (SizeFormatter.GetWindowsArchitecture() == cEnumsAll.ProcessorArchitecture.X64)
				{
					this.CheckRegistryLocations(RegistryLocations.ProductKeysLocalMachine32, eSecScanType.Products, eSubTypes.Sec_Softwares, cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE, entry, true);
				}
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|ProductScanner|base loop", ex);
		}
	}

	private void ScanSoftwareEntry(string entry)
	{
		try
		{
			if (this.worker.CancellationPending)
			{
				this.worker.CancelAsync();
			}
			else
			{
				this.CheckRegistryLocations(RegistryLocations.SoftwareKeysCurrentUser, eSecScanType.Softwares, eSubTypes.Sec_Softwares, cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER, entry, false);
				this.CheckRegistryLocations(RegistryLocations.SoftwareKeysLocalMachine, eSecScanType.Softwares, eSubTypes.Sec_Softwares, cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE, entry, false);
				if (SizeFormatter.GetWindowsArchitecture() == cEnumsAll.ProcessorArchitecture.X64)
				{
					this.CheckRegistryLocations(RegistryLocations.SoftwareKeysLocalMachine32, eSecScanType.Softwares, eSubTypes.Sec_Softwares, cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE, entry, true);
				}
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|SoftwareEntryScanner|base loop", ex);
		}
	}

	/// <summary>
	/// fireFoxCount is shared with ScanFireFoxFileEntry, so it keeps counting through both Firefox
	/// scans. Findings from this scan are later removed with DeleteFile(item, true).
	/// </summary>
	private void ScanFireFoxExtensionEntry(string path)
	{
		try
		{
			if (this.worker.CancellationPending)
			{
				this.worker.CancelAsync();
			}
			else
			{
				this.fireFoxCount++;
				if (this.itemScanning != null)
				{
					this.itemScanning(path, eSecScanType.FireFoxExtensions);
				}
				if (PathHelper.FileExists(path))
				{
					this.AddFileResult(path, eSubTypes.Sec_FF, eSecScanType.FireFoxExtensions, null);
				}
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|ScanFireFoxExtensions|base loop", ex);
		}
	}

	private void ScanFireFoxFileEntry(string path)
	{
		try
		{
			if (this.worker.CancellationPending)
			{
				this.worker.CancelAsync();
			}
			else
			{
				this.fireFoxCount++;
				if (this.itemScanning != null)
				{
					this.itemScanning(path, eSecScanType.FireFoxFiles);
				}
				if (PathHelper.FileExists(path))
				{
					this.AddFileResult(path, eSubTypes.Sec_FF, eSecScanType.FireFoxFiles, null);
				}
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|FireFoxFilesScan|base loop", ex);
		}
	}

	/// <summary>
	/// Chrome extension candidates are tested with FolderExists rather than FileExists, because
	/// they are reported as folders.
	/// </summary>
	private void ScanChromeExtensionEntry(string path)
	{
		try
		{
			if (this.worker.CancellationPending)
			{
				this.worker.CancelAsync();
			}
			else
			{
				this.chromeCount++;
				if (this.itemScanning != null)
				{
					this.itemScanning(path, eSecScanType.ChromeExtensions);
				}
				if (PathHelper.FolderExists(path))
				{
					this.AddFileResult(path, eSubTypes.Sec_GC, eSecScanType.ChromeExtensions, null);
				}
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|ChromeExtensionsScan|base loop", ex);
		}
	}

	private void ScanChromeFileEntry(string path)
	{
		try
		{
			if (this.worker.CancellationPending)
			{
				this.worker.CancelAsync();
			}
			else
			{
				this.chromeCount++;
				if (this.itemScanning != null)
				{
					this.itemScanning(path, eSecScanType.ChromeFiles);
				}
				if (PathHelper.FileExists(path))
				{
					this.AddFileResult(path, eSubTypes.Sec_GC, eSecScanType.ChromeFiles, null);
				}
			}
		}
		catch (Exception ex)
		{
			AppContext.Log.Write("cMScanner|ChromeFilesScan|base loop", ex);
		}
	}

	/// <summary>
	/// Event fields are invoked directly, and every raise site tests for null, so a scan or clean
	/// runs normally with no subscribers.
	/// </summary>
	private SecurityScanner.ScanStartedHandler scanStarted;

	private SecurityScanner.ScanTypeStartedHandler scanTypeStarted;

	private SecurityScanner.ItemScanningHandler itemScanning;

	private SecurityScanner.ScanTypeCompletedHandler scanTypeCompleted;

	private SecurityScanner.ScanCompletedHandler scanCompleted;

	private SecurityScanner.ResultFoundHandler resultFound;

	private SecurityScanner.CleanStartedHandler cleanStarted;

	private SecurityScanner.ItemCleanedHandler itemCleaned;

	private SecurityScanner.CleanCompletedHandler cleanCompleted;

	/// <summary>
	/// Shared by the startup scan, which loads entries through it, and by DeleteStartup, which
	/// removes entries through it.
	/// </summary>
	private StartupManager2 startupManager = new StartupManager2(false);

	/// <summary>
	/// Filled by databaseLoader at the start of the file scan and kept after it, unlike the browser
	/// lists, which are nulled in finally.
	/// </summary>
	internal List<string> FileNames;

	internal List<string> ServiceNames;

	/// <summary>
	/// Shared by ScanFolders and ScanStartupFolders. Whichever fills it first within a scan decides
	/// the list that the other one uses.
	/// </summary>
	internal List<string> FolderNames;

	internal List<string> SoftwareNames;

	internal List<string> ProductNames;

	internal List<string> RegKeyValNames;

	internal List<string> RegistryNames;

	internal List<string> RegClsidNames;

	/// <summary>
	/// Holds lowercased names from the StartupTask table, reloaded each time ScanStartupItems runs.
	/// </summary>
	internal List<string> StartupItemNames;

	internal List<string> FireFoxExtensionNames;

	internal List<string> FireFoxFileNames;

	internal List<string> ChromeExtensionNames;

	internal List<string> ChromeFileNames;

	internal List<string> IeUrls;

	private ScanDatabaseLoader databaseLoader;

	private ScanState signatureDatabase;

	/// <summary>
	/// StartSecurityScan resets these counters to zero. fileCount decides which file candidates are
	/// announced through itemScanning.
	/// </summary>
	private int fileCount;

	private int folderCount;

	private int scanCount;

	private int fireFoxCount;

	private int chromeCount;

	/// <summary>
	/// Folder roots combined with database names to build file, folder and startup-folder
	/// candidates.
	/// </summary>
	private List<string> basePaths;

	/// <summary>
	/// Set by StartSecurityScan. Every per-entry helper and every Internet Explorer entry point
	/// reads CancellationPending through it.
	/// </summary>
	private BackgroundWorker worker;

	/// <summary>
	/// Used for the default-view key and value existence checks in CheckRegistryExists.
	/// </summary>
	private cRegMainLight registry = new cRegMainLight();

	private bool filesEnabled;

	private bool foldersEnabled;

	private bool servicesEnabled;

	private bool softwaresEnabled;

	private bool productsEnabled;

	private bool regKeyValuesEnabled;

	private bool regClsidsEnabled;

	private bool startupTasksEnabled;

	private bool internetExplorerEnabled;

	private bool fireFoxFilesEnabled;

	private bool fireFoxExtensionsEnabled;

	private bool chromeFilesEnabled;

	private bool chromeExtensionsEnabled;

	private bool paused;

	private bool cleanCancelled;

	/// <summary>
	/// Appended to only through AddResult and AddFileResult, and replaced with a new list at the
	/// start of every StartSecurityScan.
	/// </summary>
	public List<ScanResult> Results = new List<ScanResult>();

	public bool ShowNotifications = true;

	/// <summary>
	/// The replacement data that DeleteRegistry writes into values whose results carry Data.
	/// </summary>
	public string BlankPageUrl = "about:blank";

	public cLastScanSettings LastScanSettings = new cLastScanSettings();

	public delegate void ScanStartedHandler(int totalcount);

	public delegate void ScanTypeStartedHandler(eSecScanType scanType);

	public delegate void ItemScanningHandler(string itemName, eSecScanType type);

	public delegate void ScanTypeCompletedHandler(eSecScanType scanType);

	public delegate void ScanCompletedHandler();

	public delegate void ResultFoundHandler(eSecScanType scanType);

	/// <summary>
	/// CleanFoundMalwares always passes true for started, and the number of results, or 0 when
	/// results is null, for count.
	/// </summary>
	public delegate void CleanStartedHandler(bool started, int count);

	/// <summary>
	/// id is CleanContext's running counter, starting at 1 for the first item handed over.
	/// </summary>
	public delegate void ItemCleanedHandler(int id, ScanResult item);

	/// <summary>
	/// wasCanceled comes from AppContext.CleanCanceled.
	/// </summary>
	public delegate void CleanCompletedHandler(bool wasCanceled);

	private sealed partial class ServiceScanContext
	{
		public List<ServiceInfo> Services;

		public SecurityScanner Scanner;

		internal sealed class ServiceScanNode
		{
			public SecurityScanner.ServiceScanContext Context;

			public string ServiceName;
		}
	}

	private sealed partial class FileScanContext
	{
		/// <summary>
		/// Called once per base folder. Each call appends one candidate per database file name,
		/// mapped through the closure's FilePath with that base folder, so the list grows by
		/// FileNames.Count per folder.
		/// </summary>
		public void AddCandidates(string basePath)
		{
			SecurityScanner.FileScanContext.FileMatchClosure closure = new SecurityScanner.FileScanContext.FileMatchClosure();
			closure.Context = this;
			closure.BasePath = basePath;
			this.Candidates.AddRange(this.Scanner.FileNames.Select(new Func<string, string>(closure.FilePath)));
		}

		public List<string> Candidates;

		public SecurityScanner Scanner;

		internal sealed partial class FileMatchClosure
		{
			public SecurityScanner.FileScanContext Context;

			public string BasePath;
		}
	}

	private sealed partial class StartupDbContext
	{
		public List<string> Items;
	}

	private sealed partial class ChromeExtensionScanContext
	{
		/// <summary>
		/// Called once per Chrome profile folder. Each call appends one candidate per extension
		/// name, mapped through ExtensionPath with that profile path.
		/// </summary>
		public void AddCandidates(string profilePath)
		{
			SecurityScanner.ChromeExtensionScanContext.ChromeExtensionMatchClosure closure = new SecurityScanner.ChromeExtensionScanContext.ChromeExtensionMatchClosure();
			closure.Context = this;
			closure.ProfilePath = profilePath;
			this.Candidates.AddRange(this.Scanner.ChromeExtensionNames.Select(new Func<string, string>(closure.ExtensionPath)));
		}

		public List<string> Candidates;

		public SecurityScanner Scanner;

		internal sealed partial class ChromeExtensionMatchClosure
		{
			public SecurityScanner.ChromeExtensionScanContext Context;

			public string ProfilePath;
		}
	}

	private sealed partial class StartupFolderDbContext
	{
		public List<string> Items;
	}

	private sealed partial class ChromeFileScanContext
	{
		public void AddCandidates(string profilePath)
		{
			SecurityScanner.ChromeFileScanContext.ChromeFileMatchClosure closure = new SecurityScanner.ChromeFileScanContext.ChromeFileMatchClosure();
			closure.Context = this;
			closure.ProfilePath = profilePath;
			// Unlike the other AddCandidates methods, this one does not add to Candidates itself.
			// It walks the file names with All, which stops at the first false returned by AddFileCandidate.
			this.Scanner.ChromeFileNames.All(new Func<string, bool>(closure.AddFileCandidate));
		}

		public List<string> Candidates;

		public SecurityScanner Scanner;

		internal sealed partial class ChromeFileMatchClosure
		{
			public SecurityScanner.ChromeFileScanContext Context;

			public string ProfilePath;
		}
	}

	private sealed partial class StartupFolderScanContext
	{
		public List<string> Paths;

		public SecurityScanner Scanner;

		/// <summary>
		/// Copied from the flag argument of ScanStartupFolders, which ScanStartupItems always calls
		/// with true.
		/// </summary>
		public bool Flag;

		internal sealed class StartupFolderPathClosure
		{
			public SecurityScanner.StartupFolderScanContext Context;

			public string Path;
		}

		internal sealed class StartupItemClosure
		{
			public SecurityScanner.StartupFolderScanContext Context;

			public cStartupItem Item;
		}
	}

	/// <summary>
	/// Carries the fixed parts of one CheckRegistryLocations call, so that CheckLocation only needs
	/// the location string.
	/// </summary>
	private sealed class RegistryScanContext
	{
		public void CheckLocation(string location)
		{
			string keyPath = string.Empty;
			// Joins the location and the entry with a backslash unless the location already ends
			// in "|" or "\". For example, "Software\Classes\CLSID" plus "{X}" gives
			// "Software\Classes\CLSID\{X}". "Software\Foo|" plus "Run" gives "Software\Foo|Run",
			// which CheckRegistryExists reads as key "Software\Foo" and value "Run".
			if (!location.EndsWith("|") && !location.EndsWith("\\"))
			{
				keyPath = location + "\\" + this.Entry;
			}
			else
			{
				keyPath = location + this.Entry;
			}
			this.Scanner.CheckRegistryExists(this.Root, keyPath, this.ScanType, this.SubType, this.Flags);
			if (this.Scanner.itemScanning != null)
			{
				// The root enum is written by name, so the announced item looks like
				// "HKEY_LOCAL_MACHINE\Software\Classes\CLSID\{X}". It is raised after the check
				// whether or not anything was found.
				this.Scanner.itemScanning(this.Root + "\\" + keyPath, this.ScanType);
			}
		}

		public RegistryFlagsHolder.RegistryFlags Flags;

		public SecurityScanner Scanner;

		public eSecScanType ScanType;

		public eSubTypes SubType;

		public cRegMainLight.ROOT_KEY Root;

		public string Entry;
	}

	private sealed partial class StartupScanContext
	{
		public SecurityScanner Scanner;

		public bool Flag;

		internal sealed class StartupItemClosureTwo
		{
			public SecurityScanner.StartupScanContext Context;

			public cStartupItem Item;
		}
	}

	private sealed partial class InternetExplorerScanContext
	{
		/// <summary>
		/// Escapes each URL so that dots and other metacharacters match literally, then wraps it so
		/// the alternative matches any text containing that URL. The trailing "|" is removed once
		/// every URL has been appended.
		/// </summary>
		public void AppendPattern(string url)
		{
			this.Pattern = this.Pattern + "^.*(" + Regex.Escape(url) + ").*$|";
		}

		/// <summary>
		/// Opens the key read-only and sends the lowercased value names that pass IsPageValueName
		/// to ReportMatchingUrl. A missing key produces nothing.
		/// </summary>
		public void ScanKeyValues(cRegMainLight.ROOT_KEY root, string subKey, RegistryFlagsHolder.RegistryFlags flags)
		{
			SecurityScanner.InternetExplorerScanContext.IeKeyClosure closure = new SecurityScanner.InternetExplorerScanContext.IeKeyClosure();
			closure.Context = this;
			closure.Root = root;
			closure.SubKey = subKey;
			closure.Flags = flags;
			// The 32-bit flag selects the 32-bit view. Any other flag selects the Default view,
			// not an explicit 64-bit one.
			closure.Key = RegistryHelper.OpenHive(AppContext.Utilities.GetHive(closure.Root), (closure.Flags == RegistryFlagsHolder.RegistryFlags.KEY_WOW64_32KEY) ? RegistryHelper.RegistryViewKind.Registry32 : RegistryHelper.RegistryViewKind.Default).OpenSubKey(closure.SubKey, false);
			if (closure.Key != null)
			{
				// ToList materialises the filtered names before ForEach runs, and the key is
				// closed only after every matching name has been passed to ReportMatchingUrl.
				closure.Key.GetValueNames().Select((string x) => x.ToLower()).Where(new Func<string, bool>(closure.IsPageValueName)).ToList<string>().ForEach(new Action<string>(closure.ReportMatchingUrl));
				closure.Key.Close();
			}
		}

		/// <summary>
		/// Cancellation is checked once per subkey. A pending cancel skips the remaining subkeys of
		/// that list, but the next list's entry points still each check it themselves.
		/// </summary>
		public void ScanCurrentUserKey(string subKey)
		{
			if (this.Scanner.worker.CancellationPending)
			{
				this.Scanner.worker.CancelAsync();
			}
			else
			{
				this.ScanKey(cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER, subKey, RegistryFlagsHolder.RegistryFlags.KEY_WOW64_64KEY);
			}
		}

		public void ScanLocalMachineKey(string subKey)
		{
			if (this.Scanner.worker.CancellationPending)
			{
				this.Scanner.worker.CancelAsync();
			}
			else
			{
				this.ScanKey(cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE, subKey, RegistryFlagsHolder.RegistryFlags.KEY_WOW64_64KEY);
			}
		}

		public void ScanLocalMachine32Key(string subKey)
		{
			if (this.Scanner.worker.CancellationPending)
			{
				this.Scanner.worker.CancelAsync();
			}
			else
			{
				this.ScanKey(cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE, subKey, RegistryFlagsHolder.RegistryFlags.KEY_WOW64_32KEY);
			}
		}

		public string Pattern;

		public Regex UrlRegex;

		public Regex ValueNameRegex;

		/// <summary>
		/// Points at ScanKeyValues once ScanInternetExplorer has set it up. The three per-root
		/// entry points call through it.
		/// </summary>
		public Action<cRegMainLight.ROOT_KEY, string, RegistryFlagsHolder.RegistryFlags> ScanKey;

		public SecurityScanner Scanner;

		internal sealed partial class IeKeyClosure
		{
			public SecurityScanner.InternetExplorerScanContext Context;

			public RegistryKey Key;

			public cRegMainLight.ROOT_KEY Root;

			public string SubKey;

			public RegistryFlagsHolder.RegistryFlags Flags;
		}
	}

	private sealed partial class FireFoxScanContext
	{
		public List<string> Candidates;

		public SecurityScanner Scanner;

		internal sealed class FireFoxFileClosure
		{
			public SecurityScanner.FireFoxScanContext Context;

			public string ProfilePath;
		}
	}

	private sealed class CleanContext
	{
		/// <summary>
		/// Returning false stops the All walk in CleanFoundMalwares. A cancel set while cleaning is
		/// paused takes effect only after the pause ends, because the pause loop runs first.
		/// </summary>
		public bool CleanItem(ScanResult item)
		{
			while (this.Scanner.IsPaused())
			{
				Thread.Sleep(250);
			}
			if (this.Scanner.IsCleanCancelled())
			{
				return false;
			}
			if (this.Scanner.itemCleaned != null)
			{
				// The counter is incremented before the call, so the first item is reported with
				// id 1, the second with 2, and so on.
				this.Scanner.itemCleaned(this.Counter = this.Counter + 1, item);
			}
			// Sets Cleaned to 1 on success and 0 on failure. A scan type not listed here leaves
			// Cleaned as it was, and the method still returns true.
			switch (item.secScanType)
			{
			case eSecScanType.Files:
				item.Cleaned = (this.Scanner.DeleteFile(item, false) ? 1 : 0);
				break;
			case eSecScanType.Folders:
				item.Cleaned = (this.Scanner.DeleteFolder(item) ? 1 : 0);
				break;
			case eSecScanType.Services:
				item.Cleaned = (this.Scanner.DeleteService(item) ? 1 : 0);
				break;
			case eSecScanType.Softwares:
			case eSecScanType.RegKeyVal:
			case eSecScanType.RegCLSID:
			case eSecScanType.IEUrls:
			case eSecScanType.Products:
				item.Cleaned = (this.Scanner.DeleteRegistry(item) ? 1 : 0);
				break;
			case eSecScanType.Startuptasks:
				item.Cleaned = (this.Scanner.DeleteStartup(item) ? 1 : 0);
				break;
			// Chrome extensions are found as folders, so they are removed as folders.
			case eSecScanType.ChromeExtensions:
				item.Cleaned = (this.Scanner.DeleteFolder(item) ? 1 : 0);
				break;
			case eSecScanType.ChromeFiles:
			case eSecScanType.FireFoxFiles:
				item.Cleaned = (this.Scanner.DeleteFile(item, false) ? 1 : 0);
				break;
			case eSecScanType.FireFoxExtensions:
				// Only Firefox extensions pass true to DeleteFile; every other file type passes
				// false.
				item.Cleaned = (this.Scanner.DeleteFile(item, true) ? 1 : 0);
				break;
			}
			return true;
		}

		/// <summary>
		/// Counts the items handed to itemCleaned so far in this clean run.
		/// </summary>
		public int Counter;

		public SecurityScanner Scanner;
	}

	private sealed partial class FireFoxFilesContext
	{
		public List<string> Candidates;

		public SecurityScanner Scanner;

		internal sealed class FireFoxFileEntryClosure
		{
			public SecurityScanner.FireFoxFilesContext Context;

			public string ProfilePath;
		}
	}

	private sealed partial class FolderScanContext
	{
		/// <summary>
		/// Called once per base folder. Each call appends one candidate per database folder name,
		/// mapped through FolderPath with that base folder.
		/// </summary>
		public void AddCandidates(string basePath)
		{
			SecurityScanner.FolderScanContext.FolderMatchClosure closure = new SecurityScanner.FolderScanContext.FolderMatchClosure();
			closure.Context = this;
			closure.BasePath = basePath;
			this.Candidates.AddRange(this.Scanner.FolderNames.Select(new Func<string, string>(closure.FolderPath)));
		}

		public List<string> Candidates;

		public SecurityScanner Scanner;

		internal sealed partial class FolderMatchClosure
		{
			public SecurityScanner.FolderScanContext Context;

			public string BasePath;
		}
	}
}
