/*
 * Button actions for the notifier windows. Each closure first closes the window held in its
 * Argument. Close, Cancel, Continue, BuyNow and AlreadyPurchased also record a NagState on their
 * Owner, while OpenSettings and ShowApplication leave the Owner's State as it was. Some closures
 * then bring the main window back, move it to a page or open the purchase.
 */
using System.Windows;

namespace App.Dashboard
{
    /// <summary>
    /// The notifier buttons' work, run on the UI thread. Each records the user's choice in the owner's
    /// State and closes the notifier window it was given.
    /// </summary>
    public partial class NotifierViewModel
    {
        /// <summary>
        /// Read from the startup window each time it is needed. It throws if that window's
        /// DataContext is null or is not a MainWindowViewModel.
        /// </summary>
        private static MainWindowViewModel MainModel
        {
            get { return (MainWindowViewModel)MainApplication.StartupWindow.DataContext; }
        }

        /// <summary>
        /// An Argument that is null or is not a Window is ignored, so the closure's other steps
        /// still run.
        /// </summary>
        private static void CloseWindow(object argument)
        {
            Window window = argument as Window;
            if (window != null)
            {
                window.Close();
            }
        }

        private sealed partial class OpenSettingsClosure
        {
            /// <summary>
            /// The order is: close the notifier, bring the main window back, then switch it to the
            /// Settings page.
            /// </summary>
            public void OpenSettings()
            {
                CloseWindow(Argument);
                MainModel.HideApplication(false);
                MainModel.ChangeScreen(ElraRo.Base.cEnumsAll.WindowPage.Settings, ViewStates.ScanCategory.Overview, false, null, false);
            }
        }

        private sealed partial class ShowApplicationClosure
        {
            public void ShowApplication()
            {
                CloseWindow(Argument);
                MainModel.HideApplication(false);
            }
        }

        private sealed partial class BuyNowClosure
        {
            /// <summary>
            /// State is set before the window closes, so Accepted is already recorded when the
            /// close happens. The Owner's Category is passed as the discount and its Intensity as
            /// the action source.
            /// </summary>
            public void BuyNow()
            {
                Owner.State = NagState.Accepted;
                CloseWindow(Argument);
                PurchaseLauncher.LaunchPurchase("", Owner.Category, Owner.Intensity, ActionOptions.None);
            }
        }

        private sealed partial class AlreadyPurchasedClosure
        {
            /// <summary>
            /// Here the main window is moved to the ActivateNow page rather than Settings.
            /// </summary>
            public void AlreadyPurchased()
            {
                Owner.State = NagState.AlreadyPurchased;
                CloseWindow(Argument);
                MainModel.HideApplication(false);
                MainModel.ChangeScreen(ElraRo.Base.cEnumsAll.WindowPage.ActivateNow, ViewStates.ScanCategory.Overview, false, null, false);
            }
        }

        private sealed partial class CloseClosure
        {
            public void Close()
            {
                Owner.State = NagState.Closed;
                CloseWindow(Argument);
            }
        }

        private sealed partial class CancelClosure
        {
            public void Cancel()
            {
                Owner.State = NagState.Cancelled;
                CloseWindow(Argument);
            }
        }

        private sealed partial class ContinueClosure
        {
            public void Continue()
            {
                Owner.State = NagState.OK;
                CloseWindow(Argument);
            }
        }
    }
}
