/*
 * Supplies the text, scan level and preview list for a tray nag about the last junk and privacy
 * scan. ResetData reloads the last scan settings, picks found-issues or clean wording, and
 * rebuilds lstScanResultItems from GetDisplayData. GetDisplayData filters scan results into
 * display items, stops gathering past 500 and keeps the first three. The commands branch on
 * IsCleanNag, which must be set before they run. Failures are logged through AppContext.Log and
 * end the step they occur in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ElraRo.Base;
using ElraRo.JunkBase;
using ElraRo.Settings;

namespace App.Dashboard
{
	public sealed partial class JunkPrivacyNagViewModel : NotifierViewModel
	{
		/// <summary>
		/// Only the two column headings and an empty list are prepared here; ResetData fills the
		/// rest.
		/// </summary>
		public JunkPrivacyNagViewModel()
		{
			try
			{
				ScanArea = LocalizedStrings.GetLocalizedString("IDS_SCAN_AREA");
				DetectedItem = LocalizedStrings.GetLocalizedString("IDS_DETECTED_ITEM");
				this.lstScanResultItems = new BindingList<ScanResultItem>();
			}
			catch (Exception exception)
			{
				AppContext.Log.Write("WindowTrayJunkPrivacyViewModel|WindowTrayJunkPrivacyViewModel|", exception);
			}
		}

		/// <summary>
		/// The setter raises no change notification; the commands read the value when they run.
		/// </summary>
		public bool IsCleanNag
		{
			get
			{
				return this.isCleanNag;
			}
			set
			{
				this.isCleanNag = value;
			}
		}

		public bool bIsImgShield
		{
			get
			{
				return this.isImgShield;
			}
			set
			{
				this.isImgShield = value;
				this.RaisePropertyChanged("bIsImgShield");
			}
		}

		public ScanStates.ScanLevel EFinalLevel
		{
			get
			{
				return this.finalLevel;
			}
			set
			{
				this.finalLevel = value;
				this.RaisePropertyChanged("EFinalLevel");
			}
		}

		public string Title
		{
			get
			{
				return this.title;
			}
			set
			{
				this.title = value;
				this.RaisePropertyChanged("Title");
			}
		}

		public string JunkPrivacyTitle
		{
			get
			{
				return this.junkPrivacyTitle;
			}
			set
			{
				this.junkPrivacyTitle = value;
				this.RaisePropertyChanged("JunkPrivacyTitle");
			}
		}

		public string JunkPrivacyDescription
		{
			get
			{
				return this.junkPrivacyDescription;
			}
			set
			{
				this.junkPrivacyDescription = value;
				this.RaisePropertyChanged("JunkPrivacyDescription");
			}
		}

		public string ViewJunkPrivacy
		{
			get
			{
				return this.viewJunkPrivacy;
			}
			set
			{
				this.viewJunkPrivacy = value;
				this.RaisePropertyChanged("ViewJunkPrivacy");
			}
		}

		public string ScanArea
		{
			get
			{
				return this.scanArea;
			}
			set
			{
				this.scanArea = value;
				this.RaisePropertyChanged("ScanArea");
			}
		}

		public string DetectedItem
		{
			get
			{
				return this.detectedItem;
			}
			set
			{
				this.detectedItem = value;
				this.RaisePropertyChanged("DetectedItem");
			}
		}

		public BindingList<ScanResultItem> lstScanResultItems
		{
			get
			{
				return this.scanResultItems;
			}
			set
			{
				this.scanResultItems = value;
				this.RaisePropertyChanged("lstScanResultItems");
			}
		}

		public string UpgradeNow
		{
			get
			{
				return this.upgradeNow;
			}
			set
			{
				this.upgradeNow = value;
				this.RaisePropertyChanged("UpgradeNow");
			}
		}

		public ICommand AcceptCommand
		{
			get
			{
				return new RelayCommand(this.AcceptClicked);
			}
		}

		public ICommand ViewScanResultCommand
		{
			get
			{
				return new RelayCommand(this.ViewScanResult);
			}
		}

		/// <summary>
		/// Records the tray junk notifier as the nag source and closes this window through
		/// CloseThis first, then shows the main window's scan results on the application
		/// dispatcher, or for a clean nag opens the purchase flow.
		/// </summary>
		private void AcceptClicked(object parameter)
		{
			try
			{
				AppContext.CurrentNagSource = cEnumsAll.NagSource.From_TrayNotifierJunk;
				this.CloseThis(parameter);
				if (!this.IsCleanNag)
				{
					// The startup window's DataContext must be a MainWindowViewModel, or the cast
					// throws inside the dispatched action.
					DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(delegate
					{
						((MainWindowViewModel)MainApplication.StartupWindow.DataContext).ShowScanResults();
					}));
				}
				else
				{
					NotificationService.OpenPurchase("", DiscountKind.Unknown, ActionSource.Unknown, ActionOptions.None);
				}
			}
			catch (Exception exception)
			{
				AppContext.Log.Write("WindowTrayJunkPrivacyViewModel|AcceptClicked|", exception);
			}
		}

		/// <summary>
		/// Unlike AcceptClicked, this neither closes the window nor sets the nag source. With
		/// issues found it shows the scan results and then opens the purchase flow as well; a clean
		/// nag only opens the purchase flow.
		/// </summary>
		private void ViewScanResult(object parameter)
		{
			try
			{
				if (!this.IsCleanNag)
				{
					DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(delegate
					{
						((MainWindowViewModel)MainApplication.StartupWindow.DataContext).ShowScanResults();
					}));
					NotificationService.OpenPurchase("", DiscountKind.Unknown, ActionSource.Unknown, ActionOptions.None);
				}
				else
				{
					NotificationService.OpenPurchase("", DiscountKind.Unknown, ActionSource.Unknown, ActionOptions.None);
				}
			}
			catch (Exception exception)
			{
				AppContext.Log.Write("WindowTrayJunkPrivacyViewModel|ViewScanResult|", exception);
			}
		}

		/// <summary>
		/// Order matters: EFinalLevel is settled before GetDisplayData runs, because every item it
		/// builds copies EFinalLevel into ScanCompletedlevel. If loading the settings throws, later
		/// steps are skipped and lstScanResultItems keeps its old list.
		/// </summary>
		internal void ResetData()
		{
			cLastScanSettings cLastScanSettings = null;
			try
			{
				this.bIsImgShield = false;
				cLastScanSettings = AppContext.LastScanStore.LoadLastScanSettings();
				// The stored JunkPercent is cast straight to the enum, so its number must match a
				// ScanLevel member; with no issues found it is overridden to Low below.
				this.EFinalLevel = (ScanStates.ScanLevel)cLastScanSettings.JunkPercent;
				this.Title = string.Format(LocalizedStrings.GetLocalizedString("IDS_APP_FOR_WIN"), AppContext.WinInfo.GetProductSmallName());
				this.ViewJunkPrivacy = LocalizedStrings.GetLocalizedString("IDS_PERFORM_SCAN_NOW");
				// A positive JunkPrivCount selects the found-issues wording with the count in the
				// title; zero or less selects the clean wording.
				if (cLastScanSettings.JunkPrivCount > 0)
				{
					this.JunkPrivacyTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_JUNK_PRIVACY_NAG_TITLE"), cLastScanSettings.JunkPrivCount);
					this.JunkPrivacyDescription = LocalizedStrings.GetLocalizedString("IDS_JUNK_PRIVACY_NAG_DESCRIPTION");
					this.UpgradeNow = LocalizedStrings.GetLocalizedString("IDS_FIX_ALL_ISSU");
				}
				else
				{
					this.EFinalLevel = ScanStates.ScanLevel.Low;
					this.JunkPrivacyTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_JUNK_PRIVACY_NAG_CLEAN_TITLE"), AppContext.LastScanStore.ktv().kog());
					this.JunkPrivacyDescription = LocalizedStrings.GetLocalizedString("IDS_JUNK_PRIVACY_NAG_CLEAN_DESCRIPTION");
					this.UpgradeNow = LocalizedStrings.GetLocalizedString("IDS_UPGRADE_NOW");
				}
				// A fresh list replaces the bound one, raising lstScanResultItems once. Each item
				// is copied taking only IconFont, ScanArea, Location and ScanCompletedlevel, and
				// an item that fails to copy is logged and skipped.
				this.lstScanResultItems = new BindingList<ScanResultItem>();
				using (IEnumerator<ScanResultItem> enumerator = this.GetDisplayData().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ScanResultItem current = enumerator.Current;
						try
						{
							ScanResultItem scanResultItem = new ScanResultItem();
							scanResultItem.IconFont = current.IconFont;
							scanResultItem.ScanArea = current.ScanArea;
							scanResultItem.Location = current.Location;
							scanResultItem.ScanCompletedlevel = current.ScanCompletedlevel;
							this.lstScanResultItems.Add(scanResultItem);
						}
						catch (Exception exception)
						{
							AppContext.Log.Write("WindowTrayJunkPrivacyViewModel|ResetData|in foreach loop|", exception);
						}
					}
				}
			}
			catch (Exception exception2)
			{
				AppContext.Log.Write("WindowTrayJunkPrivacyViewModel|ResetData|", exception2);
			}
			finally
			{
				cLastScanSettings = null;
			}
		}

		/// <summary>
		/// Packs the command parameter and this view model into a DispatchState and runs its
		/// CloseWindow through DispatcherHelper.Invoke on the application dispatcher.
		/// </summary>
		private void CloseThis(object parameter)
		{
			DispatchState dispatchState = new DispatchState();
			dispatchState.Argument = parameter;
			dispatchState.Owner = this;
			try
			{
				DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(dispatchState.CloseWindow));
			}
			catch (Exception exception)
			{
				AppContext.Log.Write("WindowTrayJunkPrivacyViewModel|CloseThis|", exception);
			}
		}

		/// <summary>
		/// The settings are loaded again to choose the source: with issues found it reads the main
		/// window's ScanDataContext.Data, otherwise AppContext.fdc.kug().lyt(). Both pass through
		/// displayState.IsJunkOrPrivacyResult. Each result yields one candidate ScanResultItem, and
		/// its path type decides whether and how it is added.
		/// </summary>
		private BindingList<ScanResultItem> GetDisplayData()
		{
			ResultItemState resultItemState = null;
			ScanLimitState scanLimitState = null;
			DisplayState displayState = new DisplayState();
			List<ScanResult> list = null;
			BindingList<ScanResultItem> result;
			displayState.MainViewModel = null;
			displayState.Items = null;
			try
			{
				scanLimitState = new ScanLimitState();
				scanLimitState.ScanLimit = 500;
				displayState.Items = new BindingList<ScanResultItem>();
				AppContext.Log.Write("GetDisplayData before MainWindowReference.DataContext", new object[0]);
				displayState.MainViewModel = (MainWindowViewModel)MainApplication.StartupWindow.DataContext;
				AppContext.Log.Write("GetDisplayData after MainWindowReference.DataContext", new object[0]);
				if (AppContext.LastScanStore.LoadLastScanSettings().JunkPrivCount > 0)
				{
					list = new List<ScanResult>(displayState.MainViewModel.ScanDataContext.Data.Where(displayState.IsJunkOrPrivacyResult));
				}
				else
				{
					list = new List<ScanResult>(AppContext.fdc.kug().lyt().Where(displayState.IsJunkOrPrivacyResult));
				}
				scanLimitState.LimitReached = false;
				foreach (ScanResult current in list)
				{
					try
					{
						resultItemState = new ResultItemState();
						resultItemState.State = scanLimitState;
						resultItemState.Context = displayState;
						// The flag is set after a result is processed and tested before the next,
						// so the result that pushes the count over 500 is kept. With results that
						// add one item each, gathering stops at 501 items.
						if (scanLimitState.LimitReached)
						{
							break;
						}
						resultItemState.Item = new ScanResultItem();
						resultItemState.Item.ScanArea = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey((Enum)current.SubCategory));
						resultItemState.Item.IconFont = "ჩ";
						resultItemState.Item.ScanCompletedlevel = this.EFinalLevel;
						eSubTypes subCategory = current.SubCategory;
						switch (subCategory)
						{
						case eSubTypes.Disk_IETrace:
						case eSubTypes.Disk_FFTrace:
						case eSubTypes.Disk_CGTrace:
						case eSubTypes.Disk_System:
							// Trace and system subtypes read PrivacyFoundItem, and nothing is
							// added when it is null. ShellFolder adds one item whose Location is a
							// formatted size; Registry and Sqlite add nothing.
							if (current.PrivacyFoundItem != null)
							{
								switch (current.PrivacyFoundItem.PathType)
								{
								case ePathType.ShellFolder:
									resultItemState.Item.IconFont = "\uE003";
									resultItemState.Item.Location = string.Format(LocalizedStrings.GetLocalizedString("IDS_SYSTEM_JUNK_DATA_FOUND"), SizeFormatter.FormatSize(current.PrivacyFoundItem.FileSize));
									displayState.Items.Add(resultItemState.Item);
									break;
								case ePathType.Registry:
								case ePathType.Sqlite:
									break;
								case ePathType.File:
								case ePathType.FileStartsWith:
									resultItemState.Item.IconFont = "a";
									// Location comes from JunkFoundItem when present, else
									// PrivacyFoundItem, and the item is added only with a
									// non-empty Location.
									if (current.JunkFoundItem != null)
									{
										resultItemState.Item.Location = current.JunkFoundItem.FileDetails;
									}
									else if (current.PrivacyFoundItem != null)
									{
										resultItemState.Item.Location = current.PrivacyFoundItem.FileDetails;
									}
									if (!string.IsNullOrEmpty(resultItemState.Item.Location))
									{
										displayState.Items.Add(resultItemState.Item);
									}
									break;
								case ePathType.Folder:
									try
									{
										// FileDetails is deserialized into a list and each entry
										// passed to AddPrivacyEntry, with All stopping at the
										// first entry for which it returns false. A
										// deserialization failure is logged and only this result
										// is skipped.
										AppContext.Serializer.Deserialize<string>(current.PrivacyFoundItem.FileDetails).ToList<string>().All(resultItemState.AddPrivacyEntry);
									}
									catch (Exception exception)
									{
										AppContext.Log.Write("ViewResultViewModel|LoadDiskSpeedupResult|in ElraRo.JunkBase.ePathType.Folder:|", exception);
									}
									break;
								}
							}
							break;
						case eSubTypes.Disk_TempFiles:
						case eSubTypes.Disk_OldPrefetch:
						case eSubTypes.Disk_LogFilesActivityTrace:
						case eSubTypes.Disk_WPFFont:
						case eSubTypes.Disk_RLogFiles:
						case eSubTypes.Disk_ThumbCache:
							// Temp, prefetch, log, font and thumbnail subtypes read JunkFoundItem:
							// File and FileStartsWith add the item with FileDetails as Location,
							// and Folder entries go to AddJunkEntry. Subtypes not listed in the
							// switch add nothing.
							if (current.JunkFoundItem != null)
							{
								switch (current.JunkFoundItem.PathType)
								{
								case ePathType.ShellFolder:
								case ePathType.Registry:
								case ePathType.Sqlite:
									break;
								case ePathType.File:
								case ePathType.FileStartsWith:
									resultItemState.Item.IconFont = "P";
									resultItemState.Item.Location = current.JunkFoundItem.FileDetails;
									displayState.Items.Add(resultItemState.Item);
									break;
								case ePathType.Folder:
									try
									{
										AppContext.Serializer.Deserialize<string>(current.JunkFoundItem.FileDetails).ToList<string>().All(resultItemState.AddJunkEntry);
									}
									catch (Exception exception2)
									{
										AppContext.Log.Write("ViewResultViewModel|LoadDiskSpeedupResult|in ElraRo.JunkBase.ePathType.Folder:|", exception2);
									}
									break;
								}
							}
							break;
						}
						scanLimitState.LimitReached = (displayState.Items.Count<ScanResultItem>() > scanLimitState.ScanLimit);
					}
					catch (Exception exception3)
					{
						AppContext.Log.Write("ViewResultViewModel|LoadDiskSpeedupResult|in foreach Loop|", exception3);
					}
				}
				// Only the first three items are returned, in source order, and a list of three or
				// fewer is returned as built. The 500 cap therefore only bounds how much work is
				// done.
				if (displayState.Items.Count<ScanResultItem>() > 3)
				{
					BindingList<ScanResultItem> firstItems = null;
					try
					{
						firstItems = new BindingList<ScanResultItem>();
						foreach (ScanResultItem current in displayState.Items.Take(3))
						{
							try
							{
								firstItems.Add(current);
							}
							catch (Exception exception4)
							{
								AppContext.Log.Write("WindowTrayJunkPrivacyViewModel|GetDisplayData|in take 3 loop|", exception4);
							}
						}
						displayState.Items = firstItems;
					}
					catch (Exception exception5)
					{
						AppContext.Log.Write("WindowTrayJunkPrivacyViewModel|GetDisplayData|in take 3|", exception5);
					}
					finally
					{
						firstItems = null;
					}
				}
				result = displayState.Items;
			}
			catch (Exception exception6)
			{
				AppContext.Log.Write("WindowTrayJunkPrivacyViewModel|GetDisplayData|", exception6);
				// On failure this returns whatever was gathered. That is null if the failure came
				// before the list was created at the top of the try.
				result = displayState.Items;
			}
			finally
			{
				displayState.MainViewModel = null;
				displayState.Items = null;
				list = null;
			}
			return result;
		}

		private bool isImgShield;
		private ScanStates.ScanLevel finalLevel;
		private string title;
		private string junkPrivacyTitle;
		private string junkPrivacyDescription;
		private string viewJunkPrivacy;
		private string scanArea;
		private string detectedItem;
		private BindingList<ScanResultItem> scanResultItems;
		private string upgradeNow;
		private bool isCleanNag;

		private sealed partial class ScanLimitState
		{
			/// <summary>
			/// Cap and stop flag shared by every ResultItemState in one GetDisplayData call.
			/// </summary>
			public int ScanLimit;
			public bool LimitReached;
		}

		private sealed partial class ResultItemState
		{
			/// <summary>
			/// Bundles one candidate item with the shared limit state and display context for
			/// AddPrivacyEntry and AddJunkEntry.
			/// </summary>
			public ScanLimitState State;
			public DisplayState Context;
			public ScanResultItem Item;
		}

		private sealed partial class DispatchState
		{
			public JunkPrivacyNagViewModel Owner;
			public object Argument;
		}

		private sealed partial class DisplayState
		{
			public MainWindowViewModel MainViewModel;
			public BindingList<ScanResultItem> Items;
		}
	}
}
