using System;
using System.Windows;
using ElraRo.Base;

namespace App.Dashboard
{
    public static partial class NotificationService
    {
        /// <summary>
        /// The notifier service.
        /// </summary>
        public static readonly TrayNotifier Notifier = new TrayNotifier();

        // The placement helpers of PurchaseLauncher, as the tray windows call them. The junk/privacy
        // window's Width animation takes widths: it grows from nothing to its own width.
        public static double GetSlideInStartLeft(double width)
        {
            return PurchaseLauncher.GetSlideInStartLeft(width);
        }

        public static double GetSlideInEndLeft(double width)
        {
            return PurchaseLauncher.GetSlideInEndLeft(width);
        }

        public static double GetSlideInTop(double height)
        {
            return PurchaseLauncher.GetSlideInTop(height);
        }

        public static double SecuritySizeInAnimation(double width)
        {
            return 0;
        }

        public static double SecuritySizeOutAnimation(double width)
        {
            return width;
        }
    }

    /// <summary>
    /// The notifier service: each kind opens its window with its model. With dispatch set, the window is
    /// opened on the UI thread's dispatcher.
    /// </summary>
    public sealed class TrayNotifier
    {
        public enum NotifierKind
        {
            TrayNotifier,
            TrayNotifierNew,
            TrayNotifierDis,
            TrayNotifierDiscountNew,
            TrayNotifierMalware,
            TrayNotifierJunkPrivacy,
            TrayNotifierSTPostReg,
            StartupToaster2,
            PPINag,
            CenterNotifierUpgrade,
            CenterNotifierUpgradeInfo
        }

        public enum NotifierMode
        {
            NoDiskProblemAvailable
        }

        /// <summary>
        /// imageShield, when given, is the PPI models' bIsImgShield.
        /// </summary>
        public void Show(NotifierKind kind, DiscountKind discount, bool? imageShield, bool dispatch)
        {
            Run(dispatch, delegate { Open(kind, discount, imageShield); });
        }

        /// <summary>
        /// The startup monitor: a new startup entry, a startup toaster or a scheduled one opens the
        /// tray notifier as TrayNotifierNew does, its window with its model; the window shows no item.
        /// </summary>
        public void Show(cEnumsAll.RepairItemType type, object item, bool dispatch)
        {
            Show(NotifierKind.TrayNotifierNew, DiscountKind.Unknown, null, dispatch);
        }

        /// <summary>
        /// Nothing left to clean: the junk/privacy nag as a clean nag, whose accept opens the offer.
        /// </summary>
        public void Show(NotifierMode mode)
        {
            Run(false, delegate
            {
                JunkPrivacyNagViewModel model = new JunkPrivacyNagViewModel();
                model.IsCleanNag = true;
                model.ResetData();
                Open(new TrayJunkPrivacyWindow(), model);
            });
        }

        private static void Run(bool dispatch, Action open)
        {
            try
            {
                if (dispatch)
                {
                    Application.Current.Dispatcher.Invoke(open);
                }
                else
                {
                    open();
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("TrayNotifier|Show|", ex);
            }
        }

        private static void Open(Window window, object model)
        {
            window.DataContext = model;
            window.Show();
        }

        private static void Open(NotifierKind kind, DiscountKind discount, bool? imageShield)
        {
            switch (kind)
            {
                case NotifierKind.TrayNotifierSTPostReg:
                    Open(new TrayKeyReadyWindow(), new NotifierViewModel());
                    break;
                case NotifierKind.TrayNotifier:
                    Open(new TrayNotifierDaysWindow(), new NotifierViewModel { Category = discount });
                    break;
                case NotifierKind.TrayNotifierMalware:
                    Open(new TrayWindow(), new NotifierViewModel { Category = discount });
                    break;
                case NotifierKind.CenterNotifierUpgrade:
                    Open(new NotifierWindow(), new NotifierViewModel { Category = discount });
                    break;
                case NotifierKind.TrayNotifierJunkPrivacy:
                    JunkPrivacyNagViewModel junk = new JunkPrivacyNagViewModel();
                    junk.ResetData();
                    Open(new TrayJunkPrivacyWindow(), junk);
                    break;
                case NotifierKind.StartupToaster2:
                case NotifierKind.PPINag:
                    PpiNagViewModel ppi = new PpiNagViewModel();
                    ppi.LoadLastScanStatus();
                    // Its StartClean moves the main window to the page it names.
                    ppi.AddStateChanged(((MainWindowViewModel)MainApplication.StartupWindow.DataContext).OnPageStateChanged);
                    if (imageShield.HasValue)
                    {
                        ppi.bIsImgShield = imageShield.Value;
                    }
                    Open(kind == NotifierKind.PPINag ? new NotifierWindow() : (Window)new TrayWindow(), ppi);
                    break;
                case NotifierKind.CenterNotifierUpgradeInfo:
                    // Modal: an accepted nag opens the purchase.
                    CleanNagViewModel nag = new CleanNagViewModel();
                    new NotifierWindow { DataContext = nag }.ShowDialog();
                    if (nag.TargetState == NagState.Accepted)
                    {
                        PurchaseLauncher.LaunchPurchase("", discount, ActionSource.Unknown, ActionOptions.None);
                    }
                    break;
                default:
                    // The tray notifier with its countdown; the discount kinds offer the discount.
                    TrayNotifierViewModel tray = new TrayNotifierViewModel();
                    tray.ResetData(kind != NotifierKind.TrayNotifierNew, discount);
                    Open(new TrayNotifierWindow(), tray);
                    break;
            }
        }
    }
}
