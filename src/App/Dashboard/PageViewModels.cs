namespace App.Dashboard
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using ElraRo.Base.StartupManager;
    using ElraRo.Settings;
    using AppContext = global::AppContext;

    /// <summary>
    /// The about page: the product's name and version and the licence state.
    /// </summary>
    public sealed class AboutUsViewModel : ViewModelBase
    {
        public AboutUsModel oAboutUsModel { get; } = new AboutUsModel();
    }

    public sealed class AboutUsModel : ViewModelBase
    {
        public string ProductName { get; private set; }
        public string Version { get; private set; }
        public bool IsRegistered { get; private set; }

        public void Refresh()
        {
            this.ProductName = AppContext.GetProductName();
            this.Version = typeof(AboutUsModel).Assembly.GetName().Version.ToString();
            this.IsRegistered = AppContext.IsFullVersion;
            this.LoadSettings(null);
        }
    }

    /// <summary>
    /// The finish page after a clean: what the last clean removed.
    /// </summary>
    public sealed class FinishViewModel : ViewModelBase
    {
        public cLastScanSettings LastScan { get; private set; }

        public void Reset()
        {
            this.LastScan = AppContext.LastScanStore.LoadLastScanSettings();
            this.LoadSettings(null);
        }
    }

    /// <summary>
    /// The trial finish page: the same figures for a copy without a licence.
    /// </summary>
    public sealed class TrialFinishViewModel : ViewModelBase
    {
        public cLastScanSettings LastScan { get; private set; }
        public int RemainingTrialDays { get; private set; }

        public void Reset()
        {
            this.LastScan = AppContext.LastScanStore.LoadLastScanSettings();
            this.RemainingTrialDays = AppContext.GetRemainingTrialDays();
            this.LoadSettings(null);
        }
    }

    /// <summary>
    /// The toolbox page: the tools' pages open from it.
    /// </summary>
    public sealed class ToolBoxViewModel : ViewModelBase
    {
        public void OnReset()
        {
            this.LoadSettings(null);
        }
    }

    /// <summary>
    /// The startup manager page: StartupManager2's items, and the removal of the chosen one.
    /// </summary>
    public sealed class StartupManagerViewModel : ViewModelBase
    {
        private readonly StartupManager2 manager = new StartupManager2(false);

        public List<cStartupItem> Items { get { return new List<cStartupItem>(this.manager.StartupItems); } }

        public cStartupItem SelectedItem { get; set; }

        public ICommand RemoveCommand { get { return new RelayCommand(this.Remove); } }

        public void OnReset(bool reload)
        {
            try
            {
                this.manager.LoadStartupItems(reload, false);
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("StartupManagerViewModel|OnReset|", ex);
            }
            this.LoadSettings(null);
        }

        private void Remove(object parameter)
        {
            cStartupItem item = (parameter as cStartupItem) ?? this.SelectedItem;
            if (this.manager.RemoveStartupItem(item, false, true))
            {
                this.OnReset(true);
            }
        }
    }
}
