/*
 * Wraps one Action in an ICommand that ignores its parameter and never raises CanExecuteChanged,
 * so a bound button stays enabled and each click runs the action.
 */
using System;
using System.Windows.Input;

namespace BRARATIX.Commands
{
    /// <summary>
    /// Runs the given action; always enabled.
    /// </summary>
    public class RelayRefreshCommand : ICommand
    {
        private readonly Action action;

        public RelayRefreshCommand(Action action)
        {
            this.action = action;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            action();
        }
    }
}
