namespace App.Dashboard
{
    using System.Collections.Generic;
    using System.IO;
    using ElraRo.Base;
    using ElraRo.SecBase;

    public sealed partial class MainWindowViewModel
    {
        /// <summary>
        /// The queued settings toggle (ShowSettingsDispatched): the dialog opens prepared, or closes.
        /// </summary>
        private sealed class SettingsCloseContext
        {
            public object State;
            public MainWindowViewModel Owner;

            internal void Run()
            {
                if (!this.Owner.IsSettingsVisible)
                {
                    this.Owner.PrepareSettingsScreen();
                }
                this.Owner.IsSettingsVisible = !this.Owner.IsSettingsVisible;
            }
        }

        private sealed class ScanTypeFilter
        {
            public eSubTypes SubCategory;

            internal bool Matches(Scan_Type_Results result)
            {
                return result.SubCatagory == this.SubCategory;
            }
        }

        private sealed class SectionFilter
        {
            public eSecScanType ScanType;

            internal bool Matches(Scan_Type_Results result)
            {
                return result.SubCatagory == SecurityScanner.SubTypeOf(this.ScanType);
            }
        }

        private sealed class LanguageChange
        {
            public LanguageItem Language;

            internal bool Matches(ScanEntry entry)
            {
                return entry.Code == this.Language.Lang;
            }
        }
    }

    /// <summary>
    /// An install location of a notifier; Check adds a result for each one that is missing.
    /// </summary>
    public sealed class cPathItem
    {
        public string Path { get; set; }
    }

    public sealed class NotificationCheck
    {
        public List<bool> Results;

        internal void Check(cPathItem item)
        {
            if (!File.Exists(item.Path) && !Directory.Exists(item.Path))
            {
                this.Results.Add(false);
            }
        }
    }

    /// <summary>
    /// A notifier program and where it installs (IsNotificationInstalled).
    /// </summary>
    public sealed class Notifier
    {
        public List<cPathItem> NotifierInstallLocation { get; set; } = new List<cPathItem>();
        public bool CheckAllPath { get; set; }
    }

    /// <summary>
    /// A startup toaster's item: a name and a path.
    /// </summary>
    public sealed class NotificationPayload
    {
        public string Name { get; private set; }
        public string Path { get; private set; }

        public void SetName(string name)
        {
            this.Name = name;
        }

        public void SetPath(string path)
        {
            this.Path = path;
        }
    }

    /// <summary>
    /// A scheduled toaster's delay and time.
    /// </summary>
    public sealed class ScheduledNotification
    {
        public long Delay { get; private set; }
        public long Time { get; private set; }

        public void SetDelay(long delay)
        {
            this.Delay = delay;
        }

        public void SetTime(long time)
        {
            this.Time = time;
        }
    }
}
