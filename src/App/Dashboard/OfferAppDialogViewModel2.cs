/*
 * Backs a dialog that offers a recommended install and records whether the user accepted it. The
 * constructor fills the title and both description strings. SetContent can later replace the first
 * two. The accept and cancel commands both close the window passed as their parameter, but only
 * accept sets IsAccepted, so that flag is the one result the dialog leaves behind. The constructor
 * and every action log their exceptions and swallow them instead of passing them to the view.
 */
using System;
using System.Windows;
using System.Windows.Input;


namespace App.Dashboard {
    public sealed class OfferAppDialogViewModel2 : ViewModelBase {
        /// <summary>
        /// Stays false unless Accept reaches its last step; Cancel, or an exception in Accept
        /// before that step, leaves it false.
        /// </summary>
        public bool IsAccepted;

        private string title;
        private string description;
        private string description2;
        public OfferAppDialogViewModel2() {
            try {
                this.Title = "Recommended Install";
                this.Description = "Recommended Install";
                this.Description2 = LocalizedStrings.GetLocalizedString("IDS_AGREE_TO_INSTALL_APP");
            } catch (Exception xcp) {
                AppContext.Log.Log("OfferAppDialogViewModel|OfferAppDialogViewModel|" , xcp);
            }
        }

        public string Title {
            get { return this.title; }
            set {
                this.title = value;
                this.OnPropertyChanged("Title");
            }
        }

        public string Description {
            get { return this.description; }
            set {
                this.description = value;
                this.OnPropertyChanged("Description");
            }
        }

        public string Description2 {
            get { return description2; }
            set { description2 = value; }
        }

        /// <summary>
        /// Each read builds a new RelayCommand, and all four commands are enabled by the base class
        /// CanExecute value rather than by anything in this dialog.
        /// </summary>
        public ICommand AcceptCommand {
            get { return new RelayCommand(new Action<object>(Accept), new Predicate<object>(CanAccept)); }
        }
        public ICommand CancelCommand {
            get { return new RelayCommand(new Action<object>(Cancel), new Predicate<object>(CanCancel)); }
        }
        public ICommand EulaCommand {
            get { return new RelayCommand(new Action<object>(OpenEula), new Predicate<object>(CanOpenEula)); }
        }
        public ICommand PrivacyCommand {
            get { return new RelayCommand(new Action<object>(OpenPrivacy), new Predicate<object>(CanOpenPrivacy)); }
        }

        /// <summary>
        /// The parameter is the window to close; a parameter that is not a Window skips the close
        /// but still marks the offer as accepted.
        /// </summary>
        private void Accept(object window) {
            try {
                if (window is Window) {
                    DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, delegate {
                        (window as Window).Close();
                    });
                }
                this.IsAccepted = true;
            } catch (Exception xcp) {
                AppContext.Log.Log("OfferAppDialogViewModel|ClickedInstalled|" , xcp);
            }
        }
        private void Cancel(object window) {
            try {
                if (window is Window) {
                    DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, delegate {
                        (window as Window).Close();
                    });
                }
            } catch (Exception xcp) {
                AppContext.Log.Log("OfferAppDialogViewModel|ClickedInstalled|" , xcp);
            }
        }
        /// <summary>
        /// A failure in the notification service is logged and the dialog stays open.
        /// </summary>
        private void OpenEula(object parameter) {
            try {
                NotificationService.OpenEula();
            } catch (Exception xcp) {
                AppContext.Log.Log("OfferAppDialogViewModel|EulaClicked|" , xcp);
            }
        }
        private void OpenPrivacy(object parameter) {
            try {
                NotificationService.OpenPrivacyPolicy();
            } catch (Exception xcp) {
                AppContext.Log.Log("OfferAppDialogViewModel|PrivacyClicked|" , xcp);
            }
        }

        /// <summary>
        /// Both setters raise change notifications, so a dialog already on screen shows the new
        /// text; Description2 keeps the localized value set in the constructor.
        /// </summary>
        internal void SetContent(string Title , string Description) {
            try {
                this.Title = Title;
                this.Description = Description;
            } catch (Exception xcp) {
                AppContext.Log.Log("OfferAppDialogViewModel|SetContent|" , xcp);
            }
        }

        private bool CanAccept(object arg) {
            return this.CanExecute;
        }
        private bool CanCancel(object arg) {
            return this.CanExecute;
        }
        private bool CanOpenEula(object arg) {
            return this.CanExecute;
        }
        private bool CanOpenPrivacy(object arg) {
            return this.CanExecute;
        }
    }
}
