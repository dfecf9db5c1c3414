/*
 * Holds one browser extension's display state as a serializable object for data binding. Setting
 * Status, IsActionRequired, ExtensionActionStat or BtnStatus raises PropertyChanged with that
 * property's name, so bound views can refresh. ExtensionType, BrowserStatus, IsIssue and isDefault
 * are auto-properties and raise no notification.
 */
using System;
using System.ComponentModel;

namespace ElraRo.WebBase
{
    [Serializable()]
    public class cWebItem : INotifyPropertyChanged
    {
        public cWebItem()
        {
            

        }
        eExtensionStatus _Status;
        bool _IsActionRequired;
        eExtensionStatActionRequired _ExtensionActionStat;
        string _btnStatus;
        public eBrowserType ExtensionType { get; set; }
        public eExtensionStatus Status
        {
            get { return _Status; }
            // Notifies on every assignment, even when the new value equals the old one.
            set
            {
                _Status = value;
                OnPropertyChanged("Status");

            }
        }
        public bool IsActionRequired {
            get { return _IsActionRequired; }
            set {
                _IsActionRequired = value;
                OnPropertyChanged("IsActionRequired");
             }
        }
        public eExtensionStatActionRequired ExtensionActionStat
        {
            get
            {
                return _ExtensionActionStat; }
            set
            {
                _ExtensionActionStat = value;
                OnPropertyChanged("ExtensionActionStat");
            }
        }
        public bool BrowserStatus { get; set; }
        public bool IsIssue { get; set; }
        public bool isDefault { get; set; }

        public string BtnStatus
        {
            get
            {
                return _btnStatus;
            }
            set {
                _btnStatus = value;
                OnPropertyChanged("BtnStatus");
            }

        }
        /// <summary>
        /// Stays null until a listener subscribes, which OnPropertyChanged checks for.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a listener unsubscribing on another
            // thread between the null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
