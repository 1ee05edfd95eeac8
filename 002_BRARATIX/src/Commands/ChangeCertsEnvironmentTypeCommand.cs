using BRARATIX.ViewModels;
using System;
using System.Windows.Input;

namespace BRARATIX.Commands
{
    /// <summary>
    /// Toggles the environment of whichever view model it was built with.
    /// </summary>
    public class ChangeCertsEnvironmentTypeCommand : ICommand
    {
        private readonly OtherCertsVM vm;
        private readonly UserCertsVM _vm;

        public ChangeCertsEnvironmentTypeCommand(OtherCertsVM vm)
        {
            this.vm = vm;
        }

        public ChangeCertsEnvironmentTypeCommand(UserCertsVM vm)
        {
            _vm = vm;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Always enabled; CanExecuteChanged is never raised.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            if (vm != null)
            {
                vm.ChangeEnviroment();
            }
            if (_vm != null)
            {
                _vm.ChangeEnviroment();
            }
        }
    }
}
