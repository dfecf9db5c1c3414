// The plain views: each holds only the elements its view model binds or its code looks up.
namespace App.Dashboard
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class OverviewPanel : UserControl
    {
        /// <summary>
        /// These views set no DataContext, so each one takes the DataContext inherited from the
        /// element that hosts it.
        /// </summary>
        public OverviewPanel()
        {
            this.InitializeComponent();
        }
    }

    public partial class CleanPanel : UserControl
    {
        public CleanPanel()
        {
            this.InitializeComponent();
        }
    }

    public partial class AboutUsView : UserControl
    {
        public AboutUsView()
        {
            this.InitializeComponent();
        }
    }

    public partial class FinishView : UserControl
    {
        public FinishView()
        {
            this.InitializeComponent();
        }
    }

    public partial class ToolBoxView : UserControl
    {
        public ToolBoxView()
        {
            this.InitializeComponent();
        }
    }

    public partial class TrialFinishView : UserControl
    {
        public TrialFinishView()
        {
            this.InitializeComponent();
        }
    }

    public partial class StartupManagerView : UserControl
    {
        public StartupManagerView()
        {
            this.InitializeComponent();
        }
    }

    public partial class ScanResultView : UserControl
    {
        public ScanResultView()
        {
            this.InitializeComponent();
        }
    }

    public partial class WebProtectionView : UserControl
    {
        public WebProtectionView()
        {
            this.InitializeComponent();
        }
    }

    public partial class PurchaseNagView : UserControl
    {
        public PurchaseNagView()
        {
            this.InitializeComponent();
        }
    }

    public partial class InstantActivationNagView : UserControl
    {
        public InstantActivationNagView()
        {
            this.InitializeComponent();
        }
    }

    public partial class ActivationPanel : UserControl
    {
        public ActivationPanel()
        {
            this.InitializeComponent();
        }
    }

    public partial class RegisteredSliderView : UserControl
    {
        public RegisteredSliderView()
        {
            this.InitializeComponent();
        }
    }

    public partial class ViewResultPanel : UserControl
    {
        public ViewResultPanel()
        {
            this.InitializeComponent();
        }
    }

    public partial class ViewAndCleanWindow : Window
    {
        /// <summary>
        /// A window does not inherit a DataContext, so the opener must set one before bindings can
        /// show anything.
        /// </summary>
        public ViewAndCleanWindow()
        {
            this.InitializeComponent();
        }
    }

    public partial class ViewIssuesWindow : Window
    {
        public ViewIssuesWindow()
        {
            this.InitializeComponent();
        }
    }

    public partial class TutorialWindow : Window
    {
        public TutorialWindow()
        {
            this.InitializeComponent();
        }
    }

    /// <summary>
    /// The settings dialog: the choices of the main window's SettingsModel, saved by its SaveSettingsCommand.
    /// </summary>
    public partial class SettingsWindow : Window
    {
        /// <summary>
        /// main must not be null, because its model and ScanDataContext are read at once.
        /// </summary>
        public SettingsWindow(MainWindowViewModel main)
        {
            this.InitializeComponent();
            this.DataContext = main.oMainWindowModel;
            // Tag holds the main view model, so the window's handlers can reach it without a
            // field.
            this.Tag = main;
            // This is set after InitializeComponent, which creates the named ScanTypes element;
            // before that call it is null.
            this.ScanTypes.ItemsSource = main.ScanDataContext.ScanTypes;
        }
    }
}
