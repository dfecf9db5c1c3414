/*
 * Drives the activation panel: the user types or pastes a key into ActivationKey, and ActivateNow
 * checks it locally before handing it to a BackgroundWorker, so the activation call runs off the
 * UI thread. ActivationWorker_DoWork sets AppContext.fdy, swaps the button text for a wait
 * message, disables the panel and stores the result of NotificationService.dik.ela in e.Result.
 * ActivationWorker_RunWorkerCompleted re-enables the panel, clears the key and restores the text,
 * picks a follow-up from that result, and then clears AppContext.fdy. ActivateNow sets the
 * activationPanel field and both worker handlers read it, so ActivateNow must run before the
 * worker starts.
 */
namespace App.Dashboard
{
    using System;
    using AppContext = global::AppContext;
    using System.Windows;
    using System.ComponentModel;
    using System.Windows.Input;
    using System.Windows.Controls;
    using ElraRo.Base;
    using System.Text.RegularExpressions;

    public sealed class ActivateNowViewModel : ViewModelBase
    {
        #region Variable Declarations

        /// <summary>
        /// Created once in the constructor. Its IsBusy flag is what stops a second activation from
        /// starting while one is still running.
        /// </summary>
        private BackgroundWorker activationWorker;
        /// <summary>
        /// Panel passed in as the ActivateNow command parameter, kept so the worker handlers can
        /// disable it during the request and enable it afterwards. When ActivateNow gets a null
        /// parameter, the panel from the previous call is reused.
        /// </summary>
        private ActivationPanel activationPanel;

        #endregion

        #region Constructors

        public ActivateNowViewModel()
        { 
            try
            {
                // ResetState runs before the worker is wired up, so the key starts empty and the
                // texts object exists before any command can touch it.
                this.ResetState();

                //Set up background worker for the activation request.
                this.activationWorker = new BackgroundWorker();
                this.activationWorker.DoWork += ActivationWorker_DoWork;
                this.activationWorker.RunWorkerCompleted += ActivationWorker_RunWorkerCompleted;
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ActivateNowViewModel|ActivateNowViewModel|", ex);
            }
        }

        #endregion

        #region Public Property

        /// <summary>
        /// Holds the bindable button texts. ShowWaitMessage and RestoreActivateText change its
        /// Activate_now value, and ResetState replaces the whole object.
        /// </summary>
        private ElraRo.Base.ActivateNowTexts activateNowModel;

        public ElraRo.Base.ActivateNowTexts oActivateNowModel
        {
            get { return this.activateNowModel; }
            set { this.activateNowModel = value; }
        }

        private string activationKey;

        public string ActivationKey
        {
            get { return this.activationKey; }
            set
            {
                this.activationKey = value;
                this.OnPropertyChanged("ActivationKey");
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read of a command property builds a new RelayCommand around the same handler, so
        /// nothing is cached between bindings.
        /// </summary>
        public ICommand ActivateNowCommand
        {
            get
            {
                return new RelayCommand(this.ActivateNow);
            }
        }

        public ICommand PasteFromClipBoardCommand
        {
            get
            {
                return new RelayCommand(this.PasteFromClipBoard);
            }
        }

        public ICommand OpenMoneyBackURLCommand
        {
            get
            {
                return new RelayCommand(this.OpenMoneyBackURL);
            }
        }

        public ICommand AcceptCommand
        {
            get
            {
                return new RelayCommand(this.AcceptClicked);
            }
        }

        #endregion

        #region Command Methods

        private void OpenMoneyBackURL(object param)
        {
            try
            {
                NotificationService.OpenPurchase("", DiscountKind.Unknown, ActionSource.Unknown);
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ActivateNowViewModel|OpenMoneyBackURL|", ex);
            }
        }

        private void AcceptClicked(object param)
        {
            try
            {
                // The nag source is filled in only when nothing has set it yet, so a source
                // recorded earlier by another entry point survives. The buy flow then runs with
                // the same parameter.
                if (AppContext.CurrentNagSource == default(ElraRo.Base.cEnumsAll.NagSource))
                {
                    AppContext.CurrentNagSource = ElraRo.Base.cEnumsAll.NagSource.From_ActivateWindow;
                }
                this.BuyNowSliderCommand.Execute(param);
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ActivateNowViewModel|AcceptClicked|", ex);
            }
        }

        internal void ResetState()
        {
            try
            {
                // Setting through the property raises PropertyChanged, so a bound text box clears
                // too.
                this.ActivationKey = string.Empty;
                this.oActivateNowModel = new ActivateNowTexts();
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ActivateNowViewModel|LoadLanguageStrings|", ex);
            }
        }

        private void CloseWindow(object param)
        {
            try
            {
                if (param is Window)
                {
                    DispatcherHelper.Invoke(Application.Current.Dispatcher, () =>
                    {
                        Window dlgwindow = param as Window;

                        dlgwindow.Close();
                    });
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ActivateNowViewModel|Close|", ex);
            }
        }

        private void ActivateNow(object param)
        {
            try
            {
                // RunWorkerAsync throws if the worker is already running, so a repeat click during
                // a request is silently ignored here instead.
                if (!this.activationWorker.IsBusy)
                {
                    if (param != null)
                    {
                        this.activationPanel = (ActivationPanel)param;
                    }

                    //Get the Registration key.
                    string strUserInput = this.ActivationKey;

                    //Check for empty or some other common problem.
                    if (string.IsNullOrEmpty(strUserInput))
                    {
                        // Both validation messages use the localized text as a format string and
                        // fill its placeholder with the long date form of
                        // NotificationService.dik.ela().lyy().
                        MessageBoxService.Show(
                            AppContext.GetProductName(),
                            string.Format(LocalizedStrings.GetLocalizedString("IDS_ENTER_REGKEY"), NotificationService.dik.ela().lyy().ToLongDateString()), MessageButtons.OK, null);
                        return;
                    }

                    // The pattern is not anchored and ignores case. It passes when the text
                    // contains, anywhere, the literal prefix shown, then a group of zero to four
                    // word characters, then six dash-separated groups of exactly four word
                    // characters. Since \w also admits digits and underscores, and extra
                    // characters before or after are allowed, a key with surrounding text still
                    // passes.
                    if (!Regex.IsMatch(strUserInput, @"WWGD-\w{0,4}-\w{4,4}-\w{4,4}-\w{4,4}-\w{4,4}-\w{4,4}", RegexOptions.IgnoreCase))
                    {
                        MessageBoxService.Show(
                            AppContext.GetProductName(),
                            string.Format(LocalizedStrings.GetLocalizedString("IDS_ENTER_VALIDREGKEY"), NotificationService.dik.ela().lyy().ToLongDateString()), MessageButtons.OK, null);
                        return;
                    }

                    // The key travels as the worker argument, so DoWork reads it from e.Argument
                    // rather than from the property, which RestoreActivateText later clears.
                    this.activationWorker.RunWorkerAsync(strUserInput);
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ActivateNowViewModel|ActivateNow|", ex);
            }
        }

        private void PasteFromClipBoard(object param)
        {
            try
            {
                // Trimming drops spaces or line breaks copied along with the key. A clipboard
                // error is logged and leaves the key as it was.
                this.ActivationKey = System.Convert.ToString(System.Windows.Clipboard.GetText()).Trim();
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ActivateNowViewModel|PasteFromClipBoard|", ex);
            }
        }

        #endregion

        #region Background thread

        /// <summary>
        /// bgActivation_DoWork
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ActivationWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string keydata;
            ix.iy result;
            try
            {
             
                // Set here and cleared only at the end of the completed handler, so it spans the
                // whole request.
                AppContext.fdy = true;
                // DoWork runs on a thread-pool thread, so the text change is marshalled to the UI
                // dispatcher.
                DispatcherHelper.Invoke(Application.Current.Dispatcher, this.ShowWaitMessage);

                ControlExtensions.SetControlEnabled(this.activationPanel, false);
                keydata = e.Argument as string;
                // The call blocks this worker thread until a result comes back, and that result
                // becomes e.Result for the completed handler.
                result = NotificationService.dik.ela(keydata, acb.WinGuardian);
                e.Result = result;
            }
            catch (Exception ex)
            {
                // Because the exception is caught here, e.Error stays null and e.Result stays
                // unset. The completed handler then sees a null result and shows no message.
                AppContext.Log.Write("ActivateNowViewModel|bgActivation_DoWork|", ex);
            }
        }

       
        /// <summary>
        /// bgActivation_RunWorkerCompleted
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ActivationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ix.iy result;
            DialogChoice mbReuslt;
            try
            {
                // DoWork's disabled panel and wait text are undone first, so the panel is usable
                // again whatever the result.
                ControlExtensions.SetControlEnabled(this.activationPanel, true);
                DispatcherHelper.Invoke(Application.Current.Dispatcher, this.RestoreActivateText);
              

                // Null when DoWork failed before assigning a result. In that case no message is
                // shown, but fdy is still cleared below.
                if (e.Result != null)
                {
                    result = (ix.iy)e.Result;
                    switch (result)
                    {
                        // None leaves the panel as it is, with no message.
                        case ix.iy.None:
                            break;
                        // All three results count as an accepted key. What follows depends on the
                        // registration state that AppContext.fdc.kug() reports afterwards.
                        case ix.iy.SerialActive:
                        case ix.iy.SerialActiveSuccess:
                        case ix.iy.ActiveSerialAlrdyUsed:
                            // SUCCESS: Upgrade the SR version. Do not reload DQ
                            if (AppContext.fdc.kug().kjf() == eRegStats.Registered)
                            {
                                // When the state is Registered, the following happen in this
                                // order: the main window is brought forward, the success message
                                // is shown, every secondary tray window is closed, the
                                // post-registration notifier is shown, and the view switches to
                                // the activate state.
                                ControlExtensions.ActivateMainWindow();
                                MessageBoxService.Show(AppContext.GetProductName(), string.Format(LocalizedStrings.GetLocalizedString("IDS_REG_SUCCESS"), NotificationService.dik.ela().lyy().ToLongDateString()), MessageButtons.OK, null);
                                AppContext.Utilities.CloseTrayWindows(true);/// close all secondary trays
                                NotificationService.Notifier.Show(TrayNotifier.NotifierKind.TrayNotifierSTPostReg, DiscountKind.Unknown, null, true);
                                this.OnStateChanged(ViewStates.ViewCommand.SetActivateState, null);
                            }
                            else if (AppContext.fdc.kug().IsTrailClean)
                            {
                                // When IsTrailClean is true, the message is shown and the buy flow
                                // starts without asking.
                                MessageBoxService.Show(AppContext.GetProductName(), string.Format(LocalizedStrings.GetLocalizedString("IDS_FREE_KEY_REG_SUCCESS_CLEAN"), NotificationService.dik.ela().lyy().ToLongDateString()), MessageButtons.OK, null);
                                this.BuyNowCommand.Execute(null);
                            }
                            else
                            {
                                // Otherwise the user chooses: Yes opens the buy flow, and No
                                // returns the view to the activate state.
                                mbReuslt = MessageBoxService.Show(AppContext.GetProductName(), string.Format(LocalizedStrings.GetLocalizedString("IDS_FREE_KEY_REG_SUCCESS"), NotificationService.dik.ela().lyy().ToLongDateString()), MessageButtons.YesNo, null);
                                if (mbReuslt == DialogChoice.Yes)
                                {
                                    this.BuyNowCommand.Execute(null);
                                }
                                else
                                {
                                    this.OnStateChanged(ViewStates.ViewCommand.SetActivateState, null);
                                }
                            }

                            break;

                        // Every failure result gets the same handling. AppContext.ljs() only
                        // chooses between the two texts: IDS_REG_FAILED when it returns true,
                        // IDS_REG_FAILED_MAIL when it returns false.
                        case ix.iy.InvalidSerial:
                        case ix.iy.ExpiredSerial:
                        case ix.iy.PCLimitExceeded:
                        case ix.iy.SerialBlkListed:
                        case ix.iy.NoConnection:
                        case ix.iy.Unknown:
                            ControlExtensions.ActivateMainWindow();
                            MessageBoxService.Show(AppContext.GetProductName(), LocalizedStrings.GetLocalizedString(AppContext.ljs() ? "IDS_REG_FAILED" : "IDS_REG_FAILED_MAIL"), MessageButtons.OK, null);
                            break;
                    }
                }
              
                // Reached for every result, including a null one, as long as nothing above threw.
                AppContext.fdy = false;
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ActivateNowViewModel|bgActivation_RunWorkerCompleted|", ex);
            }
        }
      
        /// <summary>
        /// Called through the UI dispatcher from DoWork; RestoreActivateText undoes it when the
        /// request finishes.
        /// </summary>
        private void ShowWaitMessage()
        {
            this.oActivateNowModel.Activate_now = LocalizedStrings.GetLocalizedString("IDS_WAIT_FOR_ISSUES");
        }

        private void RestoreActivateText()
        {
            // Clearing the key here means each finished attempt, success or failure, leaves the
            // box empty for the next one.
            this.ActivationKey = "";
            this.oActivateNowModel.Activate_now = LocalizedStrings.GetLocalizedString("IDS_ACTIVATE_NOW");
        }

        #endregion  
    }
}
