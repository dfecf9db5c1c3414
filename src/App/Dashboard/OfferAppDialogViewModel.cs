/*
 * View model for a dialog that recommends installing another product. The owner calls SetContent
 * with a ProductInfo, and the bound commands close the dialog, record acceptance, open links or
 * exclude the offer. AcceptClicked sets the public IsAccepted field, which the owner can read once
 * the dialog is done. Cancel differs from Close in that it also excludes the offer when
 * IsDoNotShowAgain is checked. The three link commands prefer the offer's own address and fall
 * back to the application's default one.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using ElraRo.Base;

namespace App.Dashboard
{
    public sealed class OfferAppDialogViewModel : ViewModelBase
    {
        #region Variable declarations

        /// <summary>
        /// Null until SetContent runs; the link and exclusion handlers read it.
        /// </summary>
        private ProductInfo offer;

        /// <summary>
        /// Starts false and is set true only by the accept command, so closing or cancelling leaves
        /// it false.
        /// </summary>
        public bool IsAccepted = false;

        #endregion

        #region Constructors

        public OfferAppDialogViewModel()
        {
            try
            {
                // Placeholder texts for title and description, which SetContent replaces with the
                // product's own.
                Title = "Recommended Install";
                Description = "Recommended Install";
                Description2 = LocalizedStrings.GetLocalizedString("IDS_AGREE_TO_INSTALL_APP");
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OfferAppDialogViewModel|OfferAppDialogViewModel|", ex);
            }
        }

        #endregion

        #region Public Property Declarations

        /// <summary>
        /// Backing field for the do-not-show-again choice; only CancelClicked reads it.
        /// </summary>
        private bool isDoNotShowAgain;

        public bool IsDoNotShowAgain
        {
            get { return this.isDoNotShowAgain; }
            set
            {
                this.isDoNotShowAgain = value;
                this.OnPropertyChanged("IsDoNotShowAgain");
            }
        }

        private string title;

        public string Title
        {
            get { return this.title; }
            set
            {
                this.title = value;
                this.OnPropertyChanged("Title");
            }
        }

        private string description;

        public string Description
        {
            get { return this.description; }
            set
            {
                this.description = value;
                this.OnPropertyChanged("Description");
            }
        }

        private string description2;

        public string Description2
        {
            get { return this.description2; }
            set { this.description2 = value; }
        }

        #endregion

        #region Command Declarations

        /// <summary>
        /// A new RelayCommand is built on every read, each pairing its handler with a check that
        /// returns CanExecute.
        /// </summary>
        public ICommand AcceptCommand
        {
            get
            {
                return new RelayCommand(this.AcceptClicked, this.CanAccept);
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand(this.CancelClicked, this.CanCancel);
            }
        }

        public ICommand WebsiteCommand
        {
            get
            {
                return new RelayCommand(this.WebsiteClicked, this.CanOpenWebsite);
            }
        }

        public ICommand EulaCommand
        {
            get
            {
                return new RelayCommand(this.EulaClicked, this.CanOpenEula);
            }
        }

        public ICommand PrivacyPolicyCommand
        {
            get
            {
                return new RelayCommand(this.PrivacyPolicyClicked, this.CanOpenPrivacyPolicy);
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                return new RelayCommand(this.CloseClicked, this.CanClose);
            }
        }
    
        #endregion

        #region Command Methods

        private void CloseClicked(object param)
        {
            try
            {
                // Only a Window parameter is closed, on the UI dispatcher. Any other parameter is
                // ignored without error.
                if (param is Window)
                {
                    DispatcherHelper.Invoke(Application.Current.Dispatcher, () =>
                    {
                        Window dialogWindow = (Window)param;
                        dialogWindow.Close();
                    });
                }

            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OfferAppDialogViewModel|CloseClicked|", ex);
            }
        }

        private void AcceptClicked(object param)
        {
            try
            {
                if(param is Window)
                {
                    DispatcherHelper.Invoke(Application.Current.Dispatcher, () =>
                    {
                        Window dialogWindow = (Window)param;
                        dialogWindow.Close();
                    });
                }

                // Set after the close request, whether or not the parameter was a window.
                this.IsAccepted = true;
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OfferAppDialogViewModel|ClickedInstalled|", ex);
            }
        }

        private void CancelClicked(object param)
        {
          
            try
            {
                // The exclusion has its own try block, so a failure while excluding the offer is
                // logged and the dialog still closes.
                try
                {
                    // The offer is excluded by its product id only when the box is checked and
                    // SetContent has supplied an offer.
                    if (this.IsDoNotShowAgain)
                    {
                        if (this.offer != null)
                        {
                            AppContext.ExcludeOffer(this.offer.ProductId);
                        }
                    }
                }
                catch(Exception ex)
                {
                    AppContext.Log.Write("OfferAppDialogViewModel|ClickedInstalled|in manage exclusion|", ex);
                }

                if (param is Window)
                {
                    DispatcherHelper.Invoke(Application.Current.Dispatcher, () =>
                    {
                        Window dialogWindow = (Window)param;
                        dialogWindow.Close();
                    });
                }

            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OfferAppDialogViewModel|ClickedInstalled|", ex);
            }
        }

        private void WebsiteClicked(object param)
        {
            try
            {
                // The offer's website address is used when it is set. A null or empty one falls
                // back to the application's site, and Process.Start hands the address to the shell
                // to open.
                if (!string.IsNullOrEmpty(this.offer.SWebsite))
                {
                    System.Diagnostics.Process.Start(this.offer.SWebsite);
                }
                else
                {
                    System.Diagnostics.Process.Start(AppContext.GetWebsiteUrl());
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OfferAppDialogViewModel|WebsiteClicked|", ex);
            }
        }

        private void EulaClicked(object param)
        {
            try
            {
                // Same fallback rule as the website link, using the offer's EULA address.
                if (!string.IsNullOrEmpty(this.offer.SEula))
                {
                    System.Diagnostics.Process.Start(this.offer.SEula);
                }
                else
                {
                    System.Diagnostics.Process.Start(AppContext.GetEulaUrl());
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OfferAppDialogViewModel|EulaClicked|", ex);
            }
        }

        private void PrivacyPolicyClicked(object param)
        {
            try
            {
                // Same fallback rule, using the offer's privacy policy address.
                if (!string.IsNullOrEmpty(this.offer.SPrivacyPolicy))
                {
                    System.Diagnostics.Process.Start(this.offer.SPrivacyPolicy);
                }
                else
                {
                    System.Diagnostics.Process.Start(AppContext.GetPrivacyUrl());
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OfferAppDialogViewModel|PrivacyPolicyClicked|", ex);
            }
        }

        #endregion

        #region Internal Functions

        internal void SetContent(ProductInfo productOffer)
        {
            try
            {
                // Title and Description raise change notifications, so a dialog that is already
                // bound updates to the product's name and DescHead2 text.
                this.offer = productOffer;
                this.Title = productOffer.ProductName;
                this.Description = productOffer.DescHead2;
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OfferAppDialogViewModel|SetContent|", ex);
            }
        }

        #endregion

        #region Command Helpers

        /// <summary>
        /// All six checks ignore their parameter and return the shared CanExecute value, so the
        /// commands are enabled or disabled together.
        /// </summary>
        private bool CanAccept(object p)
        {
            return CanExecute;
        }

        private bool CanCancel(object p)
        {
            return CanExecute;
        }

        private bool CanOpenWebsite(object p)
        {
            return CanExecute;
        }

        private bool CanOpenEula(object p)
        {
            return CanExecute;
        }

        private bool CanOpenPrivacyPolicy(object p)
        {
            return CanExecute;
        }

        private bool CanClose(object p)
        {
            return CanExecute;
        }

        #endregion

    }
}
