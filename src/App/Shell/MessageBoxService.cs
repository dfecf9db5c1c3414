/*
 * Shows message boxes and step dialogs owned by the main window. Both text overloads meet in one
 * private Show that maps MessageButtons to WPF's MessageBoxButton, and the result back to
 * DialogChoice, by enum name, so these enums must keep matching member names. The step overload
 * creates the window and view model for a CleanSteps value, opens it through Open and reads the
 * user's state back into a NagAnswer.
 */
namespace App.Dashboard
{
    using System;
    using System.Windows;

    /// <summary>
    /// The program's dialogs over the main window: a text message with its buttons, and the
    /// dialog of a CleanSteps step with the user's choice.
    /// </summary>
    public static class MessageBoxService
    {
        public static DialogChoice Show(string title, string text, MessageButtons buttons, object owner)
        {
            return Show(AppLogger.GetOwnerWindow(), title, text, buttons);
        }

        public static DialogChoice Show(Window owner, string text, MessageButtons buttons, object param)
        {
            return Show(owner, global::AppContext.GetProductName(), text, buttons);
        }

        private static DialogChoice Show(Window owner, string title, string text, MessageButtons buttons)
        {
            // The mapping is by name: a MessageButtons member with no MessageBoxButton of the same
            // name makes Enum.Parse throw ArgumentException.
            MessageBoxButton shown = (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), buttons.ToString());
            MessageBoxResult result = owner == null ? MessageBox.Show(text, title, shown) : MessageBox.Show(owner, text, title, shown);
            return (DialogChoice)Enum.Parse(typeof(DialogChoice), result.ToString());
        }

        /// <summary>
        /// Shows the dialog of the step (modal or not) and returns the user's choice.
        /// </summary>
        public static NagAnswer Show(CleanSteps step, bool modal, object param)
        {
            NagAnswer answer = new NagAnswer();
            switch (step)
            {
                case CleanSteps.CleanNag:
                case CleanSteps.TrialNag:
                    CleanNagViewModel nag = new CleanNagViewModel();
                    Open(new NotifierWindow { DataContext = nag }, modal);
                    // The state is read once Open returns. With modal set, that is after the
                    // dialog closes; otherwise it is right after the dialog is shown.
                    answer.State = nag.TargetState;
                    break;
                case CleanSteps.OneToOneCleanSteps:
                    NotifierViewModel notifier = new NotifierViewModel();
                    Open(new NotifierWindow { DataContext = notifier }, modal);
                    answer.State = notifier.State;
                    break;
                case CleanSteps.Settings:
                    Open(new SettingsWindow((MainWindowViewModel)MainApplication.StartupWindow.DataContext), modal);
                    break;
                case CleanSteps.ViewIssuess:
                    ViewIssuesWindow issues = new ViewIssuesWindow();
                    ((ViewIssuesViewModel)issues.DataContext).LoadResults(param);
                    Open(issues, modal);
                    break;
                case CleanSteps.Tutorial:
                    Open(new TutorialWindow { DataContext = param }, modal);
                    break;
            }
            // Settings, ViewIssuess, Tutorial and any step without a case return an answer that
            // still holds the default NagState.
            return answer;
        }

        private static void Open(Window window, bool modal)
        {
            // The owner is set before showing so the dialog stays over the main window;
            // ControlExtensions.IsOverlayOpen finds open dialogs by this owner.
            window.Owner = MainApplication.StartupWindow;
            if (modal)
            {
                window.ShowDialog();
            }
            else
            {
                window.Show();
            }
        }
    }

    /// <summary>
    /// A nag dialog's answer, read by its callers as a NagState or a CleanAction.
    /// </summary>
    public struct NagAnswer
    {
        public NagState State;

        public static implicit operator NagState(NagAnswer answer)
        {
            return answer.State;
        }

        public static implicit operator CleanAction(NagAnswer answer)
        {
            // Only Accepted maps to CleanNow. Any other state, including the default from a step
            // that shows no nag, maps to Cancel.
            return answer.State == NagState.Accepted ? CleanAction.CleanNow : CleanAction.Cancel;
        }
    }
}
