using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace BRARATIX.Commands
{
    /// <summary>
    /// Disables itself while the action runs.
    /// </summary>
    public class RelayCommandAsync : ICommand
    {
        private readonly Func<Task> action;
        private bool canExecute = true;

        public RelayCommandAsync(Func<Task> action)
        {
            this.action = action;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// CanExecuteChanged is never raised, so bound controls are not told the flag changed.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return canExecute;
        }

        public async void Execute(object parameter)
        {
            canExecute = false;
            // A null action gives a null task, and awaiting it throws.
            await (action?.Invoke()).ConfigureAwait(false);
            canExecute = true;
        }
    }
}
