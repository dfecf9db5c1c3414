/*
 * Turns callbacks from the security, malware, junk and privacy, web and registry scanners, and
 * from the cleaner, into updates of the ScanSummary and Scanner display objects. Each scan follows
 * the same pattern: a start handler sets the section and in-progress status, found-item handlers
 * raise counters and ask the application dispatcher to show found items, and a completion handler
 * sets the found status and a clean level chosen by the AppContext.fdc.kug().kjf() registration
 * check. The progressTicks counter is reset in HandleScanCountKnown and shared by the path
 * handlers, which only display every 250th or 100th path. HandleScanComplete ends the whole run by
 * saving results, switching to the result page and updating the tray. SaveFirstScanOnServer
 * persists first-launch results on a background thread.
 */
using System;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Linq;
using Microsoft.Win32;
using System.Media;
using System.Diagnostics;
using System.Windows.Interop;
using System.IO;
using System.Threading;
using System.Windows.Resources;
using ElraRo;
using ElraRo.Base;
using ElraRo.Base.SecScanner;
using ElraRo.SecBase;
using ElraRo.Settings;
using ElraRo.Cleaner;
using System.ServiceProcess;
using System.Windows.Automation.Peers;
using System.Management;
using System.Windows.Forms;
using System.Windows.Automation;
using System.Speech.Synthesis;

namespace App.Dashboard
{
	public sealed partial class MainWindowViewModel : ViewModelBase
	{
		/// <summary>
		/// Sets the security scan to the found state and picks its clean level: Best when
		/// AppContext.fdc.kug().kjf() returns eRegStats.Registered, Moderate otherwise. Unlike
		/// HandleMalwareScanCompleted, it leaves SecurityStatusText unchanged.
		/// </summary>
		private void HandleSecurityScanCompleted()
		{
			try
			{
				this.ScanSummary.SecurityTotalValue = this.ScanSummary.SecurityTotalValue;
				this.ScanSummary.eSecurityScanStatus = ScanStates.ScannerState.ScanCompletedFound;
				if (AppContext.fdc.kug().kjf() == eRegStats.Registered)
				{
					this.ScanSummary.SecurityScanCleanLevel = ScanStates.ScanCleanStage.Best;
				}
				else
				{
					this.ScanSummary.SecurityScanCleanLevel = ScanStates.ScanCleanStage.Moderate;
				}
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oSecurityScanner_ScanCompleted", ex);
			}
		}

		/// <summary>
		/// Uses the same completion state and clean-level choice as HandleSecurityScanCompleted,
		/// then also sets the security status text to the completed string. If the registration
		/// check throws, the exception is logged and the status text is not set.
		/// </summary>
		private void HandleMalwareScanCompleted()
		{
			try
			{
				this.ScanSummary.SecurityTotalValue = this.ScanSummary.SecurityTotalValue;
				this.ScanSummary.eSecurityScanStatus = ScanStates.ScannerState.ScanCompletedFound;
				if (AppContext.fdc.kug().kjf() == eRegStats.Registered)
				{
					this.ScanSummary.SecurityScanCleanLevel = ScanStates.ScanCleanStage.Best;
				}
				else
				{
					this.ScanSummary.SecurityScanCleanLevel = ScanStates.ScanCleanStage.Moderate;
				}
				this.ScanSummary.SecurityStatusText = LocalizedStrings.GetLocalizedString("IDS_COMPLETED");
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oMalwareScanner_ScanCompleted|", ex);
			}
		}

		/// <summary>
		/// Each reported threat adds one to SecurityTotalValue before the found-items display is
		/// requested, so the shown count already includes this threat. secResult itself is not
		/// read.
		/// </summary>
		private void HandleSecurityThreatFound(cSecurityScanResult secResult)
		{
			try
			{
				this.ScanSummary.SecurityTotalValue++;
				Dispatcher dispatcher = System.Windows.Application.Current.Dispatcher;
				DispatcherHelper.Invoke(dispatcher, new Action(this.ShowFoundItems));
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oMalwareScanner_SecurityThreatFound|", ex);
			}
		}

		private void HandleScanItemDisplayed(string path)
		{
			try
			{
				this.progressTicks++;
				// Only every 250th call shows its path: calls 250, 500 and 750 update the display,
				// and the 249 calls between them are only counted. The counter is shared with
				// HandleRegistryPathScanned, so calls from both advance the same throttle.
				if (this.progressTicks % 250 == 0)
				{
					this.ScanSummary.CurrentScanPath = path;
					this.RefreshView();
				}
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oMalwareScanner_DisplayScanItem|", ex);
			}
		}

		private void HandleSectionScanCompleted(eSecScanType scanType)
		{
			try
			{
				// The scan type is matched on the sub-category that SecurityScanner.SubTypeOf
				// gives for scanType. With no match, FirstOrDefault returns null, the next line
				// throws, and the handler only logs, leaving every summary field unchanged.
				Scan_Type_Results scan_Type_Results = this.ScanDataContext.ScanTypes.FirstOrDefault((Scan_Type_Results a) => a.SubCatagory == SecurityScanner.SubTypeOf(scanType));
				this.ScanSummary.MainScanSection = scan_Type_Results.MainCatagory;
				this.ScanSummary.ScanSectionText = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(scan_Type_Results.SubCatagory));
				this.ScanSummary.ScanSubSection = scan_Type_Results.SubCatagory;
				this.RefreshView();
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oMalwareScanner_SectionScanCompleted|", ex);
			}
		}

		private void HandleSectionScanChanged(eSecScanType scanType)
		{
			try
			{
				// Each section change advances CurrentProgressValue by one. HandleScanProgress
				// uses the same unit, and both count toward the TotalProgressValue set in
				// HandleScanCountKnown.
				this.ScanSummary.CurrentProgressValue += 1L;
				this.RefreshView();
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oMalwareScanner_SectionScanChanged|", ex);
			}
		}

		private void HandleScanInitiated(int index)
		{
			try
			{
				// Looks the scan type up by its Index. With no match, the dereference on the next
				// line throws and nothing below it runs.
				Scan_Type_Results scan_Type_Results = this.ScanDataContext.ScanTypes.FirstOrDefault((Scan_Type_Results a) => a.Index == index);
				this.ScanSummary.MainScanSection = scan_Type_Results.MainCatagory;
				this.ScanSummary.eSecurityScanStatus = ScanStates.ScannerState.ScanStarted;
				this.ScanSummary.ScanSectionText = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(scan_Type_Results.SubCatagory));
				this.ScanSummary.CurrentScanPath = LocalizedStrings.GetLocalizedString("IDS_INITIAL_SCANSEC");
				this.ScanSummary.ScanSubSection = scan_Type_Results.SubCatagory;
				Dispatcher dispatcher = System.Windows.Application.Current.Dispatcher;
				// The first-suspect display is requested only after the section fields are set.
				// The status text changes to the in-progress string last.
				DispatcherHelper.Invoke(dispatcher, new Action(this.ShowFirstSuspectItem));
				this.RefreshView();
				this.ScanSummary.SecurityStatusText = LocalizedStrings.GetLocalizedString("IDS_NOTIFY_TITLE2");
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oMalwareScanner_ScanInitiated|", ex);
			}
		}

		private void HandleCleanCompleted(bool completed)
		{
			try
			{
				// The completed flag is not read, so every call moves the cleaner view to the
				// Completed stage.
				this.SetCleanStage(CleanStage.Completed);
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oMalwareCleaner_CleanCompleted|", ex);
			}
		}

		private void HandleCleanProgress(int count, ScanResult result)
		{
			try
			{
				// Without a Scanner display object, progress reports are dropped silently rather
				// than logged.
				if (this.Scanner == null)
				{
					return;
				}
				// The same count value is passed both as the cleaned count and as the processed
				// size.
				this.Scanner.SetCleanedCount(count);
				this.Scanner.SetProcessedSize(count);
				this.Scanner.SetSubCategory(result.SubCategory);
				// The current path is set again further down: registry-style security items show
				// root\key and the value name, every other item its full path.
				this.Scanner.SetCategory(this.ScanDataContext.GetCategory(result.SubCategory));
				this.Scanner.SetCategoryText(this.ScanDataContext.GetSubCategoryName(result.SubCategory));
				switch (result.SubCategory)
				{
				case eSubTypes.Sec_File_Folders:
				case eSubTypes.Sec_Services:
				case eSubTypes.Sec_Startup:
				case eSubTypes.Sec_IE:
				case eSubTypes.Sec_FF:
				case eSubTypes.Sec_GC:
					this.Scanner.CurrentScanPath = string.Format("{0}", result.FullPath);
					break;
				case eSubTypes.Sec_Softwares:
				case eSubTypes.Sec_Registry:
					// Produces root, then a backslash, then key, then a space, then value. For
					// example, root R, key K and value V give "R\K V".
					this.Scanner.CurrentScanPath = string.Format("{0}\\{1} {2}", result.Root.ToString(), result.Key, result.Value);
					break;
				default:
					this.Scanner.CurrentScanPath = result.FullPath;
					break;
				}
				// The stage moves to InProgress only after all item fields are filled. An
				// exception before this point leaves the stage as it was.
				this.SetCleanStage(CleanStage.InProgress);
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oMalwareCleaner_CleanProgress|", ex);
			}
		}

		private void HandleCleanInitiated(bool init, int total)
		{
			try
			{
				if (this.Scanner == null)
				{
					return;
				}
				// The cleaner's total is stored on the Scanner before the Initiated stage is set.
				// The init flag is not read.
				this.Scanner.SecurityTotalValue = total;
				this.SetCleanStage(CleanStage.Initiated);
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oMalwareCleaner_CleanInitiated|", ex);
			}
		}

		private void StartJunkScan()
		{
			try
			{
				this.ScanSummary.MainScanSection = eBaseSections.Disk_Junk_Cleaner;
				this.ScanSummary.eJunkScanStatus = ScanStates.ScannerState.ScanStarted;
				// Passes every file directly inside the temp folder to DeleteTempFile before the
				// junk display starts; GetFiles without options does not descend into subfolders.
				// If GetFiles throws, for example when the folder is absent, the suspect display
				// and status text below are skipped and only a log entry remains.
				Directory.GetFiles(AppContext.GetTempFolder()).ToList<string>().ForEach(new Action<string>(DeleteTempFile));
				Dispatcher dispatcher = System.Windows.Application.Current.Dispatcher;
				DispatcherHelper.Invoke(dispatcher, new Action(this.ShowFirstSuspectItem));
				this.ScanSummary.DiskSpeedupStatusText = LocalizedStrings.GetLocalizedString("IDS_NOTIFY_TITLE2");
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|JunkScanner_JunkPrivScanInitiated|", ex);
			}
		}

		private void HandleJunkScanCompleted()
		{
			// This handler has no try/catch, so an exception from the registration check or the
			// string lookup reaches the caller. Its clean level follows the same
			// registered-or-Moderate rule as the security scan.
			this.ScanSummary.eJunkScanStatus = ScanStates.ScannerState.ScanCompletedFound;
			this.ScanSummary.JunkTotalSize = this.ScanSummary.JunkTotalSize;
			if (AppContext.fdc.kug().kjf() == eRegStats.Registered)
			{
				this.ScanSummary.JunkPrivacyScanCleanLevel = ScanStates.ScanCleanStage.Best;
			}
			else
			{
				this.ScanSummary.JunkPrivacyScanCleanLevel = ScanStates.ScanCleanStage.Moderate;
			}
			this.ScanSummary.DiskSpeedupStatusText = LocalizedStrings.GetLocalizedString("IDS_COMPLETED");
		}

		private void HandleJunkScanEvent(object notused)
		{
		}

		private void UpdateSectionText(eBaseSections eBaseSection)
		{
			try
			{
				// A failed lookup is swallowed without logging, so the previous section text stays
				// on screen.
				this.ScanSummary.ScanSectionText = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(eBaseSection));
			}
			catch
			{
			}
		}

		private void HandleJunkScanProgress(string path, object number)
		{
			try
			{
				this.ScanSummary.CurrentScanPath = path;
			}
			catch (Exception ex)
			{
				// number is joined to the log text by string concatenation; a null number leaves
				// just the prefix.
				AppContext.Log.Write("JunkScanner_JunkPrivScanProgress " + number, ex);
			}
		}

		private void HandleJunkItemFound(ScanResult foundResult)
		{
			try
			{
				// A result with a junk item is counted as junk and any other result as privacy. A
				// result that has neither throws at PrivacyFoundItem, is logged, and changes none
				// of the totals.
				if (foundResult.JunkFoundItem != null)
				{
					this.ScanSummary.JunkValue += (int)foundResult.JunkFoundItem.TotalItem;
					this.ScanSummary.JunkSize += foundResult.JunkFoundItem.FileSize;
				}
				else
				{
					this.ScanSummary.PrivValue += (int)foundResult.PrivacyFoundItem.TotalItem;
					this.ScanSummary.PrivSize += foundResult.PrivacyFoundItem.FileSize;
				}
				// Totals are recomputed from the running sums rather than incremented. For
				// example, junk 12 and privacy 3 give JunkTotalValue 15.
				this.ScanSummary.JunkTotalValue = this.ScanSummary.JunkValue + this.ScanSummary.PrivValue;
				this.ScanSummary.JunkTotalSize = this.ScanSummary.JunkSize + this.ScanSummary.PrivSize;
				// Counts found results, one per call, regardless of how many items each result
				// holds.
				this.junkItemCount++;
				Dispatcher dispatcher = System.Windows.Application.Current.Dispatcher;
				DispatcherHelper.Invoke(dispatcher, new Action(this.ShowFoundItems));
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("JunkScanner_JunkPrivItemFound ", ex);
			}
		}

		private void HandleWebScanInitiated(int count)
		{
			try
			{
				// Resetting WebSecTotalValue to 0 at the start makes the web count cover this scan
				// only. The count parameter is not read.
				this.ScanSummary.WebSecTotalValue = 0;
				this.ScanSummary.MainScanSection = eBaseSections.Web_Protection_Addn;
				this.ScanSummary.eWebScanStatus = ScanStates.ScannerState.ScanStarted;
				DispatcherHelper.BeginInvoke(System.Windows.Application.Current.Dispatcher, new Action(this.ShowFirstSuspectItem));
				this.ScanSummary.WebProtectionStatusText = LocalizedStrings.GetLocalizedString("IDS_NOTIFY_TITLE2");
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|WebScanner_WebScanInitiated|", ex);
			}
		}

		private void HandleWebItemFound(ScanResult foundResult)
		{
			try
			{
				this.ScanSummary.WebSecTotalValue++;
				DispatcherHelper.BeginInvoke(System.Windows.Application.Current.Dispatcher, new Action(this.ShowFoundItems));
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|WebScanner_WebItemFound|", ex);
			}
		}

		private void HandleWebScanCompleted()
		{
			try
			{
				this.ScanSummary.eWebScanStatus = ScanStates.ScannerState.ScanCompletedFound;
				this.ScanSummary.WebSecTotalValue = this.ScanSummary.WebSecTotalValue;
				if (AppContext.fdc.kug().kjf() == eRegStats.Registered)
				{
					this.ScanSummary.WebProtectionScanCleanLevel = ScanStates.ScanCleanStage.Best;
				}
				else
				{
					// For the web scan, an unregistered state falls back to Exceptional, whereas
					// the security, junk and registry scans fall back to Moderate.
					this.ScanSummary.WebProtectionScanCleanLevel = ScanStates.ScanCleanStage.Exceptional;
				}
				this.ScanSummary.WebProtectionStatusText = LocalizedStrings.GetLocalizedString("IDS_COMPLETED");
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|WebScanner_WebScanCompleted|", ex);
			}
		}

		private void StartRegistryScan()
		{
			try
			{
				// Only the registry status and text change here. The main section and section text
				// are set later by HandleRegistryLabelChanged.
				this.ScanSummary.eRegScanStatus = ScanStates.ScannerState.ScanStarted;
				DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, new Action(this.ShowFirstSuspectItem));
				this.ScanSummary.RegistryStatusText = LocalizedStrings.GetLocalizedString("IDS_NOTIFY_TITLE2");
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oMainScanner_RegScanInitiated", ex);
			}
		}

		private void HandleScanCountKnown(int count)
		{
			try
			{
				// Resetting progressTicks restarts both path throttles. Progress then starts at 0
				// of count: with a count of 4000, it reaches the end after 4000 calls to
				// HandleScanProgress or HandleSectionScanChanged combined.
				this.progressTicks = 0;
				Trace.WriteLine("total :" + count);
				this.ScanSummary.CurrentProgressValue = 0L;
				this.ScanSummary.TotalProgressValue = count;
				// All four section texts show the unknown-status string until each section's start
				// handler replaces it.
				this.ScanSummary.SecurityStatusText = LocalizedStrings.GetLocalizedString("IDS_STATUS_UNK");
				this.ScanSummary.DiskSpeedupStatusText = LocalizedStrings.GetLocalizedString("IDS_STATUS_UNK");
				this.ScanSummary.RegistryStatusText = LocalizedStrings.GetLocalizedString("IDS_STATUS_UNK");
				this.ScanSummary.WebProtectionStatusText = LocalizedStrings.GetLocalizedString("IDS_STATUS_UNK");
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oMainScannner_ScanCount", ex);
			}
		}

		private void HandleScanProgress(string path)
		{
			// This handler has no try/catch, and its path argument is not read.
			this.ScanSummary.CurrentProgressValue += 1L;
			this.RefreshView();
		}

		private void HandleRegistryScanCompleted()
		{
			try
			{
				this.ScanSummary.eRegScanStatus = ScanStates.ScannerState.ScanCompletedFound;
				this.ScanSummary.RegTotalValue = this.ScanSummary.RegTotalValue;
				// The registry clean level follows the same registered-or-Moderate rule as the
				// security scan.
				if (AppContext.fdc.kug().kjf() == eRegStats.Registered)
				{
					this.ScanSummary.RegistryScanCleanLevel = ScanStates.ScanCleanStage.Best;
				}
				else
				{
					this.ScanSummary.RegistryScanCleanLevel = ScanStates.ScanCleanStage.Moderate;
				}
				this.ScanSummary.RegistryStatusText = LocalizedStrings.GetLocalizedString("IDS_COMPLETED");
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("oMainScanner_RegScanComplete ", ex);
			}
		}

		private void HandleScanComplete()
		{
			cLastScanSettings cLastScanSettings = null;
			string text = string.Empty;
			try
			{
				// Order of steps: the progress display is ended, AppContext.fea is cleared, the
				// thread pauses for 107 ms, and the results are saved with the flags true, false,
				// false. Only then are the scan elements cleared on the dispatcher, the progress
				// is completed, the menu is re-enabled and the result overview page is shown.
				this.EndScanProgress();
				AppContext.fea = false;
				Thread.Sleep(107);
				this.SaveLastScanResults(true, false, false);
				DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, new Action(this.ClearScanElements));
				this.ScanSummary.SetProgressComplete();
				ControlExtensions.SetMenuEnabled(true);
				this.ChangeScreen(cEnumsAll.WindowPage.ScanResult, ViewStates.ScanCategory.Overview, true, null, true);
				// The tray decisions below use the settings loaded from AppContext.LastScanStore
				// at this point.
				cLastScanSettings = AppContext.LastScanStore.LoadLastScanSettings();
				// A tray balloon is shown only when scan data exists and the stored settings
				// report at least one error.
				if ((this.ScanDataContext.Data != null) && (cLastScanSettings.TotalErrorCount > 0))
				{
					this.SetTrayFoundCount(cLastScanSettings.TotalErrorCount, cLastScanSettings.WebSecCount);
					text = string.Format(LocalizedStrings.GetLocalizedString("IDS_SCAN_TRAY_MESSAGE"), cLastScanSettings.TotalErrorCount);
					// When every error is a web item, the web-specific message is used instead.
					// For example, a total of 5 with 5 web items gives the web message with 5,
					// while a total of 5 with 2 web items keeps the general message with 5.
					if (cLastScanSettings.TotalErrorCount == cLastScanSettings.WebSecCount)
					{
						text = string.Format(LocalizedStrings.GetLocalizedString("IDS_ISSUE_FOUND_FIVE"), cLastScanSettings.WebSecCount);
					}
					this.ShowTrayBalloon(3, AppContext.GetProductName(), text, ToolTipIcon.Warning, text);
				}
				// The notification path needs ShowNagAfterScan, no system scan started, a launch
				// argument containing "sillaunch", and at least one error. Whichever branch runs,
				// UpdateTrayStatus is called exactly once unless an exception occurs first.
				if (AppContext.ShowNagAfterScan && !this.systemScanStarted)
				{
					if (AppContext.GetLaunchArguments().Contains("sillaunch") && cLastScanSettings.TotalErrorCount > 0)
					{
						switch (AppContext.GetNagPopup())
						{
						case cEnumsAll.NagPopup.NeverShow:
							this.UpdateTrayStatus();
							break;
						case cEnumsAll.NagPopup.PPINag:
							this.UpdateTrayStatus();
							NotificationService.Notifier.Show(TrayNotifier.NotifierKind.StartupToaster2, DiscountKind.Unknown, true, true);
							break;
						case cEnumsAll.NagPopup.OldPPINag:
							this.UpdateTrayStatus();
							NotificationService.Notifier.Show(TrayNotifier.NotifierKind.PPINag, DiscountKind.Unknown, null, true);
							break;
						default:
							this.UpdateTrayStatus();
							break;
						}
						// Runs after whichever notification branch was taken, NeverShow and the
						// default branch included.
						AppContext.SetRegistryValue<int>("ppinag", 0, RegistryValueKind.DWord);
					}
					else
					{
						this.UpdateTrayStatus();
					}
				}
				else
				{
					this.UpdateTrayStatus();
				}
			}
			catch (Exception ex)
			{
				// The format string has no placeholders, so the log text is the literal string
				// itself.
				AppContext.Log.Write(string.Format("|oMainScannner_ScanComplete()|exception:", new object[0]), ex);
			}
			finally
			{
				cLastScanSettings = null;
				text = null;
			}
		}

		/// <summary>
		/// After a scan: the tray shows the program's name again.
		/// </summary>
		private void UpdateTrayStatus()
		{
			try
			{
				// Any failure while setting the tray text or clearing AppContext.fdp is logged and
				// not rethrown.
				this.trayIcon.Text = AppContext.GetProductName();
				AppContext.fdp = false;
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|SetShellTrayStatus|", ex);
			}
		}

		private void SaveFirstScanOnServer()
		{
			cLastScanSettings saveLastResult = null;
			bool isQuickScan = false;
			try
			{
				saveLastResult = AppContext.LastScanStore.LoadLastScanSettings();
				// Runs only on a launch whose arguments contain "flaunch" or "sillaunch" and when
				// no last scan date is stored yet (DateTime.MinValue).
				if ((AppContext.GetLaunchArguments().Contains("flaunch") || AppContext.GetLaunchArguments().Contains("sillaunch")) && (saveLastResult.GetLastScanDate() == DateTime.MinValue || saveLastResult.GetLastScanDate() == null))
				{
					AppContext.Log.Write("Save Result on First Launch", new object[0]);
					// The status and date are set even when there is no scan data. In that case
					// the counts keep their loaded values and the background save still runs.
					saveLastResult.CleanStatus = cEnumsAll.eCleanStatus.CompletePending;
					saveLastResult.SetLastScanDate(DateTime.Now);
					if ((this.ScanDataContext.Data != null) && (this.ScanDataContext.Data.Count > 0))
					{
						if (this.ScanDataContext.IsQuickScan())
						{
							isQuickScan = true;
						}
						// Registry and security counts are numbers of results, while the junk and
						// privacy counts sum JunkCount and cast the sum to int. The web count
						// covers only Web_Addons results in the Addn category.
						saveLastResult.RegCount = this.ScanDataContext.Data.Count((ScanResult a) => a.MainCategory == ViewStates.ScanCategory.Registry);
						saveLastResult.SecCount = this.ScanDataContext.Data.Count((ScanResult a) => a.MainCategory == ViewStates.ScanCategory.Scanners);
						saveLastResult.SetJunkCount((int)this.ScanDataContext.Data.Where((ScanResult a) => a.MainCategory == ViewStates.ScanCategory.Cleaners).Sum((ScanResult a) => a.JunkCount));
						saveLastResult.SetPrivCount((int)this.ScanDataContext.Data.Where((ScanResult a) => a.MainCategory == ViewStates.ScanCategory.Privacy).Sum((ScanResult a) => a.JunkCount));
						saveLastResult.WebSecCount = this.ScanDataContext.Data.Where((ScanResult a) => a.MainCategory == ViewStates.ScanCategory.Addn).Count((ScanResult a) => a.SubCategory == eSubTypes.Web_Addons);
						saveLastResult.SetPrivSize(this.ScanDataContext.Data.Where((ScanResult a) => a.MainCategory == ViewStates.ScanCategory.Privacy).Sum((ScanResult a) => a.JunkCount));
						saveLastResult.SetJunkSize(this.ScanDataContext.Data.Where((ScanResult a) => a.MainCategory == ViewStates.ScanCategory.Privacy).Sum((ScanResult a) => a.JunkCount));
						// Sums the five counts. For example, registry 3, security 2, junk 10,
						// privacy 4 and web 1 give a total of 20.
						saveLastResult.TotalErrorCount = saveLastResult.RegCount + saveLastResult.SecCount + saveLastResult.GetJunkCount() + saveLastResult.GetPrivCount() + saveLastResult.WebSecCount;
					}
					// The path text and the persistence run on a new thread, so the UI does not
					// wait for them. The captured settings object and the isQuickScan flag are read
					// on that thread after this method returns.
					new Thread(new ThreadStart(delegate
		            {
		                if (isQuickScan)
						{
							// A quick scan stores the literal text "Quick Scan", and a run with no
							// path source stores "Full Scan".
							saveLastResult.Path = "Quick Scan";
						}
						else if (AppContext.ScanPaths != null)
						{
							// When a path source exists, the stored path is the first part of its
							// list (as selected by TakeFirst(10)), joined with CRLF.
							saveLastResult.Path = string.Join("\r\n", AppContext.ScanPaths.GetPaths().TakeFirst(10).ToArray<string>());
						}
						else
						{
							saveLastResult.Path = "Full Scan";
						}
						// The result is saved first, then its total error count is written to the
						// registry as a DWORD. The catch around this method does not cover this
						// thread.
						CCleanerManager.SaveLastScanResult(saveLastResult);
						RegistryManager.SetValue(ApplicationRegistry.ScanResult_TotalErrorCount, saveLastResult.TotalErrorCount, RegistryValueKind.DWord);
		            })).Start();
				}
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|SaveFirstScanOnSercver|", ex);
			}
		}

		public void RefreshStatus()
		{
		}

		private void HandleSubTypeChanged(eSubTypes sec)
		{
		}

		private void HandleWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The message is shown only for a requested update, and the flag is cleared first so a
			// later completion shows nothing.
			if (this.updateRequested)
			{
				this.updateRequested = false;
				bool? replaced = (bool?)e.Result;
				// e.Result is read as a nullable bool: null shows the internet-error text, true
				// the database-updated text, and false the up-to-date text.
				MessageBoxService.Show(AppContext.GetProductName(), LocalizedStrings.GetLocalizedString(replaced == null ? "IDS_INTERNET_ERROR" : replaced.Value ? "IDS_DB_UPDATED" : "IDS_DB_UPTODATE"), MessageButtons.OK, null);
			}
		}

		private void ResetDisplay()
		{
		}

		private void HandleRegistryPathScanned(string path, string value)
		{
			try
			{
				this.progressTicks++;
				// Shows every 100th registry path as path, backslash, value; for example, path P
				// and value V give "P\V". The throttle counter is shared with
				// HandleScanItemDisplayed.
				if (this.progressTicks % 100 == 0)
				{
					this.ScanSummary.CurrentScanPath = string.Format("{0}\\{1}", path, value);
					this.RefreshView();
				}
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oMainScannner_CurrentPath", ex);
			}
		}

		private void HandleRegistryMatchFound(cRegMainLight.ROOT_KEY root, string key, string value, string data, REG_RESULT_TYPE resultType)
		{
			try
			{
				// Each match adds one to RegTotalValue. The root, key, value, data and result-type
				// arguments are not read.
				this.ScanSummary.RegTotalValue++;
				DispatcherHelper.BeginInvoke(System.Windows.Application.Current.Dispatcher, new Action(this.ShowFoundItems));
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oMainScannner_MatchItem", ex);
			}
		}

		private void HandleRegistryLabelChanged(string arg1, string eventType, eSubTypes subCat, REG_RESULT_TYPE resultType)
		{
			try
			{
				// The main section comes from the first scan type with this sub-category. With no
				// match, the dereference throws and only the log entry is written.
				this.ScanSummary.MainScanSection = (from a in this.ScanDataContext.ScanTypes
				where a.SubCatagory == subCat
				select a).FirstOrDefault<Scan_Type_Results>().MainCatagory;
				this.ScanSummary.eRegScanStatus = ScanStates.ScannerState.ScanStarted;
				// The section text is keyed by resultType, not by the sub-category used for the
				// lookup above.
				this.ScanSummary.ScanSectionText = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(resultType));
				this.ScanSummary.ScanSubSection = subCat;
				this.RefreshView();
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("MainWindowViewModel|oMainScannner_LabelChange", ex);
			}
		}

		private void IncrementScannedItems()
		{
			// Not guarded by a try/catch, so an exception from the summary setter propagates to
			// the caller.
			this.ScanSummary.TotalItemsScanned++;
		}

		public void RefreshView()
		{
		}
	}
}
