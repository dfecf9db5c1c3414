/*
 * Wraps a delegate as a WPF ICommand: Execute passes the binding's parameter to the action,
 * CanExecute asks the optional predicate, and WPF's CommandManager tells bound controls when to
 * ask again.
 */
namespace App.Dashboard
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// A command that runs a view model's method, enabled while its predicate (if any) holds.
    /// </summary>
    public sealed class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Hooking RequerySuggested lets WPF re-check the predicate after input or focus changes,
        /// since nothing here raises the event itself.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return this.canExecute == null || this.canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }
}
