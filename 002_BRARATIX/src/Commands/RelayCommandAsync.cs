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
        /// CanExecuteChanged is raised when the action starts and when it ends, so bound controls
        /// are disabled while it runs.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return canExecute;
        }

        /// <summary>
        /// A failed action is dropped, as it would otherwise escape this async void method; the
        /// command is enabled again either way. The flag is set back on the caller's context, where
        /// bound controls listen.
        /// </summary>
        public async void Execute(object parameter)
        {
            canExecute = false;
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            try
            {
                // A null action gives a null task, and awaiting it throws.
                await (action?.Invoke());
            }
            catch { }
            canExecute = true;
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
