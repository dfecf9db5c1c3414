/*
 * Base for view models that raise property-change notifications on the WPF UI thread and that also
 * keep a separate set of state-change listeners. Subclasses call RaisePropertyChanged from their
 * setters, and OnStateChanged invokes every listener added through AddStateChanged.
 */
using System;
using System.ComponentModel;
using System.Windows;

public class NotifyBase : INotifyPropertyChanged
{
    #region INotifyPropertyChanged
    public event PropertyChangedEventHandler PropertyChanged;

    public void RaisePropertyChanged(string propName)
    {

        // With no subscribers nothing is dispatched, so setters may run before any view is
        // attached without touching the dispatcher.
        if (this.PropertyChanged != null)
        {
            // Dispatcher.Invoke runs the handlers synchronously on the UI thread, so a caller on a
            // worker thread waits until they finish; this needs a running WPF Application.
            Application.Current.Dispatcher.Invoke(() =>
            this.PropertyChanged(this, new PropertyChangedEventArgs(propName)));
        }
    }
    #endregion

    #region INotifyCanExecute
    /// <summary>
    /// Kept private, so outside code can only add or remove listeners, and the listeners run only
    /// when OnStateChanged is called.
    /// </summary>
    private event EventHandler CanExecuteChanged;

    /// <summary>
    /// Adds a listener for state changes
    /// </summary>
    /// <param name="listener"></param>
    public void AddStateChanged(EventHandler listener)
    {
        CanExecuteChanged += listener;
    }

    /// <summary>
    /// Removes a listener for state changes
    /// </summary>
    /// <param name="listener"></param>
    public void RemoveStateChanged(EventHandler listener)
    {
        CanExecuteChanged -= listener;
    }

    private bool _canExecute = true;

    public bool CanExecute
    {
        get
        {
            return _canExecute;
        }
        set
        {
            if (!(_canExecute == value))
            {
                _canExecute = value;
            }
        }
    }

    /// <summary>
    /// Raises the state changed event
    /// </summary>
    protected virtual void OnStateChanged(object sender, EventArgs e)
    {
        // Null when no listener has been added, or when every listener has been removed, and then
        // nothing is raised.
        if (CanExecuteChanged != null)
        {
            CanExecuteChanged(sender, e);
        }
    }
    #endregion
}
