/*
 * Starts the application as a single instance. Main normalizes the command-line arguments, lets
 * only the first instance initialize the engine and run the WPF app, and cleans up the
 * single-instance registration once Run returns. InitializeEngine prepares AppContext.fdc, passes
 * its kug() result to NotificationService.dik, closes tray windows and starts a background
 * download of runtime parameters. It also seeds the last scan settings when none exist. Later
 * launches reach the running instance through SignalExternalCommandLineArgs, which forwards their
 * arguments to the main window's view model.
 */
namespace App.Dashboard
{
    #region

    using System;
    using AppContext = global::AppContext;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;

    #endregion
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public sealed partial class MainApplication : System.Windows.Application, ISingleInstanceApp
    {
        #region statics

        /// <summary>
        /// Passed to SingleInstance as the identity shared by every launch of the application.
        /// </summary>
        static string uniqueAppId = "F46920E0-C3DA-43AB-B9CF-CBAB927D14BC";
        public static System.Windows.Window StartupWindow = null;
        public static System.Windows.WindowState initialWindowState = System.Windows.WindowState.Normal;
        public static List<String> commandLineArgs = new List<String>();
        public static DiscountKind activationSource = DiscountKind.Unknown;
        public static System.Windows.SplashScreen splashScreen = null;

        #endregion

        #region Main

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThreadAttribute()]
        public static void Main()
        {
            try
            {
                // Arguments are normalized once here, so later checks compare against bare
                // lower-case words such as lgchng.
                commandLineArgs = Environment.GetCommandLineArgs().Select(NormalizeArgument).ToList();
                if(commandLineArgs.Contains("lgchng"))
                {
                    System.Threading.Thread.Sleep(1000);
                }


                // False when another instance already holds the identifier. This process then
                // skips everything below and Main returns.
                if (SingleInstance<MainApplication>.InitializeAsFirstInstance(uniqueAppId))
                {
                    InitializeEngine();
                    MainApplication app = new MainApplication();
                    app.InitializeComponent();
                    app.Run();
                    // Runs only after Run returns, that is, after the application has shut down.
                    SingleInstance<MainApplication>.Cleanup();
                }
            }
            catch (Exception ex)
            {
                // Startup failures are written to the console.
                Console.WriteLine(ex.Message);
            }
        }

        private static void InitializeEngine()
        {
            try
            {
                // fdc.kuh() runs first, before kug() is read on the following lines.
                AppContext.fdc.kuh();
                NotificationService.dik.ela(AppContext.fdc.kug());
                AppContext.Utilities.CloseTrayWindows(false);
                // Marked as a background thread so an unfinished download does not keep the
                // process alive after the app exits.
                new System.Threading.Thread(new RuntimeParamsLoader().DownloadAllRuntimeParams) { IsBackground = true }.Start();
                // Only when no settings are stored yet are both the settings and the scan results
                // file written from fdc.kug().
                if (!AppContext.LastScanStore.HasLastScanSettings())
                {
                    AppContext.LastScanStore.SaveLastScanSettings(AppContext.fdc.kug().lys());
                    AppContext.Serializer.SaveToFile<List<ElraRo.Base.ScanResult>>(AppContext.fdc.kug().lyt(), AppContext.GetScanResultsFilePath(), true);
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        #endregion

        #region ISingleInstanceApp members

        public bool SignalExternalCommandLineArgs(IList<string> external_cmd)
        {
            List<string> cmds = null;
            try
            {
                cmds = new List<string>();
                if (external_cmd != null && external_cmd.Count > 0)
                {
                    // Arguments here are only lower-cased, not stripped of slashes and dashes as
                    // in Main, so the program path can be matched and removed as a whole. A null
                    // or empty list is forwarded as an empty one.
                    cmds = external_cmd.Select(ToLowerArgument).ToList();
                    cmds.Remove(AppContext.GetProgramPath().ToLower());
                }
                ((MainWindowViewModel)this.MainWindow.DataContext).ApplyExternalCommandLine(cmds);
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("App|SignalExternalCommandLineArgs|", ex);
            }
            finally
            {
                cmds = null;
            }
            // Returns true even when forwarding failed, since the exception is only logged.
            return true;
        }

        #endregion

        #region Helpers

        private static string NormalizeArgument(string arg)
        {
            // Removes every slash, dash and backslash, not only leading ones, then lower-cases and
            // trims. For example, "/LgChng" and "-lgchng" both become "lgchng", and a path such as
            // C:\Apps\x.exe becomes "c:appsx.exe".
            return arg.Replace("/", string.Empty).Replace("-", string.Empty).Replace("\\", string.Empty).ToLower().Trim();
        }

        private static string ToLowerArgument(string arg)
        {
            return arg.ToLower();
        }

        #endregion
    }
}
