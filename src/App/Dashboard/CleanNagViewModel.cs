using System;
using System.Speech.Synthesis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using ElraRo;


namespace App.Dashboard
{
    public sealed class CleanNagViewModel : ViewModelBase
    {

        internal NagState TargetState;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CleanNagViewModel()
        {

        }
        #endregion

        #region Commands

        /// <summary>
        /// Creates the AcceptCommand property as a new RelayCommand
        /// </summary>
        /// <value>The  property value.</value>
        public ICommand AcceptCommand
        {
            get
            {
                // Every read of this property builds a new RelayCommand. Bindings that cache the
                // command keep their own instance.
                return new RelayCommand(  AcceptMethod,  CanAcceptMethod);
            }
        }

        /// <summary>
        /// do the command action
        /// </summary>
        /// <param name="parameter"></param>
        private void AcceptMethod( object parameter)
        {

            try
            {
                // The state is set before the close is attempted, so the choice is recorded even
                // if closing throws or the parameter is not a window.
                TargetState = NagState.Accepted;

                // These 2 lines of code are just to mimic an OK Button.
                if ( parameter is System.Windows.Window)
                {
                    DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, ()=> (parameter as System.Windows.Window).Close());
                }
            }
            catch ( Exception ex)
            {
                // Failures are logged and swallowed, so the command never throws to the caller.
                AppLogger.Log.Write("WindowCleanNagViewModel|Accept|", ex);
            }
        }

        /// <summary>
        /// will indicate if CanExecute
        /// </summary>
        /// <param name="parameter">sending command source</param>
        /// <returns>CanExecute</returns>
        private bool CanAcceptMethod( object parameter)
        {
            // Availability follows the base CanExecute flag only; the parameter is ignored.
            return CanExecute;
        }

        #endregion
    }
}
