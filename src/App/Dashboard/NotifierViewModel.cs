/*
 * Backs notifier dialogs and sliders: it exposes bindable values (logo image path, close-button
 * visibility, last scan settings and their final level) that raise change notifications, and a set
 * of commands the views bind to. Every command getter builds a new RelayCommand pairing one
 * handler with a predicate returning CanExecute. Most handlers hand work to the application
 * dispatcher through DispatcherHelper.Invoke, either via small holder objects carrying the command
 * parameter (and often this instance) or via lambdas, and several record the user's choice in
 * State. Exceptions are logged through AppLogger.Log and not rethrown.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElraRo.Settings;
using ElraRo.Base;
using System.Collections.Generic;
using System.Windows.Threading;
using DialogAction = App.Dashboard.DialogHelper.DialogAction;

namespace App.Dashboard
{
	public partial class NotifierViewModel : NotifyBase
	{
		private bool isCloseVisible;
		private string moneyBackLogo;
		public DiscountKind Category;
		public ActionSource Intensity;
		/// <summary>
		/// Set to Dismissed by OnRetry, AlreadyPurchased by OnAlreadyPurchasedSlider and Closed by
		/// OnCloseSlider and OnCloseApplication, each only when the sender has the expected view
		/// type.
		/// </summary>
		internal NagState State;
		/// <summary>
		/// Public backing field of LastScanSettings; assigning it directly skips the change
		/// notification, so bindings keep showing the old value.
		/// </summary>
		public cLastScanSettings LastScanSettingsData;
		/// <summary>
		/// Backing field of EFinalLevel; writing it directly likewise bypasses the notifying
		/// setter.
		/// </summary>
		public ScanStates.ScanLevel FinalLevelValue;
		/// <summary>
		/// Starts true; in this class only the bIsImgShield setter changes it.
		/// </summary>
		private bool isImageShield = true;
		/// <summary>
		/// Delegates created on first use and then reused; being static, they are shared by all
		/// instances.
		/// </summary>
		private static Action closeApplicationAction;
		private static Action openMoneyBackAction;
		private static Action openCheckMarkSealAction;

		public NotifierViewModel()
		{
			try
			{
				// Runs first, so if loading the settings throws, the catch is reached before
				// MoneyBackLogo is set and the logo stays null.
				this.LoadLastScanSettings();
				this.MoneyBackLogo = "pack://application:,,,/Resources/moneyback/money_back_en.png";
				// A language code of "DE" selects money_back_de.png; an empty or null code keeps
				// the English image set above.
				if(!string.IsNullOrEmpty(AppLogger.Settings.Language.GetCode()))
				{
					this.MoneyBackLogo = string.Format("pack://application:,,,/Resources/moneyback/money_back_{0}.png", AppLogger.Settings.Language.GetCode().ToLower());
				}
			}
			catch(Exception ex)
			{
				AppLogger.Log.Error("cBaseNotifierModel|cBaseNotifierModel|" , ex);
			}
		}
    
    public void LoadLastScanSettings()
    {
      // Assigned through the property so bindings are notified; a null result leaves EFinalLevel
      // at its previous value.
      LastScanSettings = AppLogger.Settings.GetLastScanSettings();
      if(LastScanSettings != null)
      {
        // The result is cast by numeric value, so it must line up with the members of ScanLevel.
        EFinalLevel = (ScanStates.ScanLevel) LastScanSettings.GetFinalLevel();        
      }
    }
    public bool IsCloseVisible
    {
      get
      {
        return isCloseVisible;
      }
      set
      {
        // Raises PropertyChanged even when the value is unchanged; the name string must match the
        // property name or bindings miss the update.
        isCloseVisible = value;
        RaisePropertyChanged("IsCloseVisible");
      }
    }
    public string MoneyBackLogo
    {
      get
      {
        return this.moneyBackLogo;
      }
      set
      {
        this.moneyBackLogo = value;
        this.RaisePropertyChanged("MoneyBackLogo");
      }
    }
    public cLastScanSettings LastScanSettings
    {
      get
      {
        return LastScanSettingsData;
      }
      set
      {
        LastScanSettingsData = value;
        RaisePropertyChanged("LastScanSettings");
      }
    }
    public ScanStates.ScanLevel EFinalLevel
    {
      get
      {
        return this.FinalLevelValue;
      }
      set
      {
        this.FinalLevelValue = value;
        this.RaisePropertyChanged("EFinalLevel");
      }
    }
    public bool bIsImgShield
    {
      get
      {
        return isImageShield;
      }
      set
      {
        isImageShield = value;
        RaisePropertyChanged("bIsImgShield");
      }
    }
    /// <summary>
    /// Each read returns a new RelayCommand, so a binding that re-reads the property gets a fresh
    /// command object with the same handler and predicate.
    /// </summary>
    public ICommand BuyNowCommand
    {
      get
      {        
        return new RelayCommand(new Action<object>(this.BuyNow), new Predicate<object>(this.CanBuyNow));
      }
    }

    public ICommand AlreadyPurchasedCommand
    {
      get
      {        
        return new RelayCommand(new Action<object>(this.OnAlreadyPurchased), new Predicate<object>(this.CanAlreadyPurchased));
      }
    }

    public ICommand CloseCommand
    {
      get
      {        
        return new RelayCommand(new Action<object>(this.OnClose), new Predicate<object>(this.CanClose));
      }
    }

    public ICommand CancelCommand
    {
      get
      {        
        return new RelayCommand(new Action<object>(this.OnCancel), new Predicate<object>(this.CanCancel));
      }
    }

    public ICommand ContinueCommand
    {
      get
      {        
        return new RelayCommand(new Action<object>(this.OnContinue), new Predicate<object>(this.CanContinue));
      }
    }

    public ICommand RetryCommand
    {
      get
      {        
        return new RelayCommand(new Action<object>(this.OnRetry), new Predicate<object>(this.CanRetry));
      }
    }

    public ICommand ShowApplicationCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.OnShowApplication), new Predicate<object>(this.CanShowApplication));
      }
    }

    public ICommand UninstallBuyNowCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.OnUninstallBuyNow), new Predicate<object>(this.CanUninstallBuyNow));
      }
    }

    public ICommand UninstallCloseCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.OnUninstallClose), new Predicate<object>(this.CanUninstallClose));
      }
    }


    public ICommand UninstallApplicationCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.OnUninstallApplication), new Predicate<object>(this.CanUninstallApplication));
      }
    }

    public ICommand OpenEULACommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.OnEulaClicked), new Predicate<object>(this.CanOpenEula));
      }
    }
    public ICommand OpenPrivacyPolicyCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.OnPrivacyPolicyClicked), new Predicate<object>(this.CanOpenPrivacyPolicy));
      }
    }

    public ICommand OpenGeneralSettingCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.OnOpenGeneralSetting), new Predicate<object>(this.CanOpenGeneralSetting));
      }
    }

    /// <summary>
    /// Runs the same BuyNow handler as BuyNowCommand, only with its own predicate.
    /// </summary>
    public ICommand BuyNowSliderCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.BuyNow), new Predicate<object>(this.CanBuyNowSlider));
      }
    }

    public ICommand AlreadyPurchasedSliderCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.OnAlreadyPurchasedSlider), new Predicate<object>(this.CanAlreadyPurchasedSlider));
      }
    }

    public ICommand CloseSliderCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.OnCloseSlider), new Predicate<object>(this.CanCloseSlider));
      }
    }
    public ICommand CloseApplicationCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.OnCloseApplication), new Predicate<object>(this.CanCloseApplication));
      }
    }
    public ICommand OpenMoneyBackURLCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.OnOpenMoneyBackUrl), new Predicate<object>(this.CanOpenMoneyBackUrl));
      }
    }
    public ICommand OpenCheckMarkSealURLCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.OnOpenCheckMarkSealUrl), new Predicate<object>(this.CanOpenCheckMarkSealUrl));
      }
    }
    /// <summary>
    /// Called directly rather than through the dispatcher, so it runs on whatever thread executes
    /// the command.
    /// </summary>
    private void OnEulaClicked(object sender)
    {
      try
      {
        PurchaseLauncher.OpenEula();
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|EULAClicked|", ex);
      }
    }

    private void OnPrivacyPolicyClicked(object sender)
    {
      try
      {
        PurchaseLauncher.OpenPrivacyPolicy();
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|PrivacyPolicyClicked|", ex);
      }
    }
    private void OnOpenGeneralSetting(object sender)
    {
      // The holder carries the command parameter into the dispatched OpenSettings call.
      OpenSettingsClosure closure = new OpenSettingsClosure();
      closure.Argument = sender;
      try
      {
        // Application.Current is null when no WPF application exists; the resulting exception is
        // caught and logged here.
        DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(closure.OpenSettings));
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|OpenGenralSetting|", ex);
      }
    }

    private void OnUninstallBuyNow(object sender)
    {
      try
      {
        // Opens the buy address first; if Process.Start throws, the catch skips the shutdown and
        // the application keeps running.
        Process.Start(AppLogger.GetBuyUrl());
        this.OnUninstallApplication(null);
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|UninstallBuyNowClicked|", ex);
      }
    }

    private void OnUninstallClose(object sender)
    {
      try
      {
        // Shuts down the same way as OnUninstallApplication; the sender is not used.
        this.OnUninstallApplication(null);
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|ShowApplicationClicked|", ex);
      }
    }

    private void OnShowApplication(object sender)
    {
      // This holder carries only the parameter, unlike those for Close, Cancel and Continue, which
      // also carry this view model.
      ShowApplicationClosure closure = new ShowApplicationClosure();
      closure.Argument = sender;
      try
      {
        DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(closure.ShowApplication));
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|ShowApplicationClicked|", ex);
      }
    }

    private void OnUninstallApplication(object sender)
    {
      try
      {
        // The shutdown delegate is created once and kept in a static field; the sender is not
        // used.
        if(closeApplicationAction == null)
        {
          closeApplicationAction = new Action(ShutdownApplication);
        }
        // The same cached delegate serves every instance and both uninstall handlers that call
        // this method.
        DispatcherHelper.Invoke(Application.Current.Dispatcher, closeApplicationAction);
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|UninstallApplicationClicked|", ex);
      }
    }

    /// <summary>
    /// Internal rather than private, so code elsewhere in the assembly can start the purchase flow
    /// with its own sender.
    /// </summary>
    internal void BuyNow(object sender)
    {
      BuyNowClosure closure = new BuyNowClosure();
      closure.Argument = sender;
      closure.Owner = this;
      // Buffer is null before the dispatched call and is reset to null in finally, which runs
      // whether or not Invoke throws.
      closure.Buffer = null;
      try
      {
        try
        {
          DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(closure.BuyNow));
        }
        catch(Exception ex)
        {
          AppLogger.Log.Error("cBaseWindowModel|BuyNowClicked|", ex);
        }
      }
      finally
      {
        closure.Buffer = null;
      }
    }

    private void OnAlreadyPurchased(object sender)
    {
      AlreadyPurchasedClosure closure = new AlreadyPurchasedClosure();
      closure.Argument = sender;
      // Owner gives the holder a reference to this view model alongside the parameter.
      closure.Owner = this;
      try
      {
        DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(closure.AlreadyPurchased));
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|AlreadyPurchased|", ex);
      }
    }
    private void OnClose(object sender)
    {
      CloseClosure closure = new CloseClosure();
      closure.Argument = sender;
      closure.Owner = this;
      try
      {
        DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(closure.Close));
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|CloseClicked|", ex);
      }
    }

    private void OnCancel(object sender)
    {
      CancelClosure closure = new CancelClosure();
      closure.Argument = sender;
      closure.Owner = this;
      try
      {
        DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(closure.Cancel));
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|CancelClicked|", ex);
      }
    }

    private void OnContinue(object sender)
    {
      ContinueClosure closure = new ContinueClosure();
      closure.Argument = sender;
      closure.Owner = this;
      try
      {
        DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(closure.Continue));
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|ContinueClicked|", ex);
      }
    }

    private void OnRetry(object sender)
    {
      try
      {
        DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(delegate
        {
          // Only a Window sender is handled; any other parameter, including null, does nothing.
          Window window = sender as Window;
          if(window != null)
          {
            // State is set before Close, so handlers reacting to the window closing already see
            // Dismissed.
            this.State = NagState.Dismissed;
            window.Close();
          }
        }));
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|RetryClicked|", ex);
      }
    }

    private void OnOpenMoneyBackUrl(object sender)
    {
      try
      {
        // Cached static delegate, built on first use like the shutdown one.
        if(openMoneyBackAction == null)
        {
          openMoneyBackAction = new Action(NotifierViewModel.OpenMoneyBackPage);
        }
        DispatcherHelper.Invoke(Application.Current.Dispatcher, openMoneyBackAction);
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|OpenMoneyBackURL|", ex);
      }
    }

    private void OnOpenCheckMarkSealUrl(object sender)
    {
      try
      {
        if(openCheckMarkSealAction == null)
        {
          openCheckMarkSealAction = new Action(NotifierViewModel.OpenCheckMarkSeal);
        }
        DispatcherHelper.Invoke(Application.Current.Dispatcher, openCheckMarkSealAction);
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|OpenCheckMarkSealURL|", ex);
      }
    }

    private void OnAlreadyPurchasedSlider(object sender)
    {
      try
      {
        // The inner catch logs failures inside the dispatched action, the outer one failures of
        // the dispatch itself, such as a null Application.Current.
        DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(delegate
        {
          try
          {
            UserControl userControl = sender as UserControl;
            // Both branches switch the startup window's view model to the ActivateNow page; only a
            // UserControl sender also records AlreadyPurchased and hides the close button.
            if(userControl != null)
            {
              this.State = NagState.AlreadyPurchased;
              // If StartupWindow is not a FrameworkElement the as-cast gives null and the
              // DataContext access throws into the inner catch; a DataContext that is not a
              // MainWindowViewModel makes the cast throw there too.
              FrameworkElement frameworkElement = MainApplication.StartupWindow as FrameworkElement;
              ((MainWindowViewModel)frameworkElement.DataContext).ChangeScreen(cEnumsAll.WindowPage.ActivateNow, ViewStates.ScanCategory.Overview, false, null, false);
              this.IsCloseVisible = false;
            }
            else
            {
              FrameworkElement frameworkElement = MainApplication.StartupWindow as FrameworkElement;
              ((MainWindowViewModel)frameworkElement.DataContext).ChangeScreen(cEnumsAll.WindowPage.ActivateNow, ViewStates.ScanCategory.Overview, false, null, false);
            }
          }
          catch(Exception ex)
          {
            AppLogger.Log.Error("cBaseNotifierModel|AlreadyPurchased|", ex);
          }
        }));
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|AlreadyPurchased|", ex);
      }
    }

    private void OnCloseSlider(object sender)
    {
      try
      {
        DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(delegate
        {
          try
          {
            UserControl userControl = sender as UserControl;
            // Without a UserControl sender nothing happens; with one, the slider is shown for the
            // installation view and the close button is hidden.
            if(userControl != null)
            {
              this.State = NagState.Closed;
              DialogHelper.ShowSlider(userControl, true, DialogAction.InstallationView, null, false);
              this.IsCloseVisible = false;
            }
          }
          catch(Exception ex)
          {
            AppLogger.Log.Error("cBaseNotifierModel|CloseClicked|", ex);
          }
        }));
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|CloseClicked|", ex);
      }
    }

    private void OnCloseApplication(object sender)
    {
      try
      {
        DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(delegate
        {
          try
          {
            UserControl userControl = sender as UserControl;
            if(userControl != null)
            {
              this.State = NagState.Closed;
              DialogHelper.ShowSlider(userControl, true, DialogAction.CloseApplication, null, false);
              // The closeonexit setting, 0 when absent, decides the outcome: any nonzero value
              // shuts the application down, 0 only hides it through the main window's view model.
              if(Convert.ToBoolean(AppLogger.GetSetting<int>("closeonexit", 0)))
              {
                // Shutdown is queued on the dispatcher, so the IsCloseVisible line below still
                // runs.
                Application.Current.Shutdown();
              }
              else
              {
                FrameworkElement frameworkElement = MainApplication.StartupWindow as FrameworkElement;
                ((MainWindowViewModel)frameworkElement.DataContext).HideApplication(true);
              }

              this.IsCloseVisible = false;
            }
          }
          catch(Exception ex)
          {
            AppLogger.Log.Error("cBaseNotifierModel|CloseApplication|", ex);
          }
        }));
      }
      catch(Exception ex)
      {
        AppLogger.Log.Error("cBaseNotifierModel|CloseApplication|", ex);
      }
    }

    /// <summary>
    /// Every predicate below returns the same CanExecute value and ignores its parameter, so all of
    /// this class's commands are enabled or disabled together.
    /// </summary>
    private bool CanBuyNow(object parameter)
    {
      return CanExecute;
    }

    private bool CanAlreadyPurchased(object parameter)
    {
      return CanExecute;
    }

    private bool CanClose(object parameter)
    {
      return CanExecute;
    }

    private bool CanCancel(object parameter)
    {
      return CanExecute;
    }

    private bool CanContinue(object parameter)
    {
      return CanExecute;
    }

    private bool CanRetry(object parameter)
    {
      return CanExecute;
    }

    private bool CanShowApplication(object parameter)
    {
      return CanExecute;
    }

    private bool CanUninstallBuyNow(object parameter)
    {
      return CanExecute;
    }

    private bool CanUninstallClose(object parameter)
    {
      return CanExecute;
    }

    private bool CanUninstallApplication(object parameter)
    {
      return CanExecute;
    }

    private bool CanOpenEula(object parameter)
    {
      return CanExecute;
    }

    private bool CanOpenPrivacyPolicy(object parameter)
    {
      return CanExecute;
    }

    private bool CanOpenGeneralSetting(object parameter)
    {
      return CanExecute;
    }

    private bool CanBuyNowSlider(object parameter)
    {
      return CanExecute;
    }

    private bool CanAlreadyPurchasedSlider(object parameter)
    {
      return CanExecute;
    }

    private bool CanCloseSlider(object parameter)
    {
      return CanExecute;
    }

    private bool CanCloseApplication(object parameter)
    {
      return CanExecute;
    }

    private bool CanOpenMoneyBackUrl(object parameter)
    {
      return CanExecute;
    }

    private bool CanOpenCheckMarkSealUrl(object parameter)
    {
      return CanExecute;
    }

    private static void ShutdownApplication()
    {
      // Closes the main window before ending the application with exit code 0; a null MainWindow
      // throws before Shutdown, and the calling handler logs it.
      Application.Current.MainWindow.Close();
      Application.Current.Shutdown(0);
    }

    private static void OpenMoneyBackPage()
    {
      // Opens a fixed English policy page whatever language picked the logo, passing Unknown for
      // both discount kind and action source.
      PurchaseLauncher.OpenUrl("www.ralleren.com/policies/com/money-back-guarantee/view/en/policy.html", DiscountKind.Unknown, ActionSource.Unknown);
    }

    private static void OpenCheckMarkSeal()
    {
      PurchaseLauncher.OpenCheckMarkSeal();
    }

    private sealed partial class OpenSettingsClosure
    {
      /// <summary>
      /// Holds the command parameter for the dispatched OpenSettings call.
      /// </summary>
      public object Argument;
    }

    private sealed partial class ShowApplicationClosure
    {
      /// <summary>
      /// Holds the command parameter for the dispatched ShowApplication call.
      /// </summary>
      public object Argument;
    }

    private sealed partial class BuyNowClosure
    {
      /// <summary>
      /// Set to null by BuyNow both before and after the dispatched call.
      /// </summary>
      public List<object> Buffer;
      /// <summary>
      /// The view model whose BuyNow handler created this holder.
      /// </summary>
      public NotifierViewModel Owner;
      public object Argument;
    }

    private sealed partial class CloseClosure
    {
      /// <summary>
      /// The view model that created this holder, stored with the command parameter for the
      /// dispatched Close call.
      /// </summary>
      public NotifierViewModel Owner;
      public object Argument;
    }

    private sealed partial class AlreadyPurchasedClosure
    {
      /// <summary>
      /// The view model that created this holder for the dispatched AlreadyPurchased call.
      /// </summary>
      public NotifierViewModel Owner;
      public object Argument;
    }

    private sealed partial class CancelClosure
    {
      /// <summary>
      /// The view model that created this holder for the dispatched Cancel call.
      /// </summary>
      public NotifierViewModel Owner;
      public object Argument;
    }

    private sealed partial class ContinueClosure
    {
      /// <summary>
      /// The view model that created this holder for the dispatched Continue call.
      /// </summary>
      public NotifierViewModel Owner;
      public object Argument;
    }
  }
}
