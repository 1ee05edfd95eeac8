/*
 * Toggles the certificate environment of whichever view model it was built with, so one command
 * type serves both the other-certificates and user-certificates screens.
 */
using BRARATIX.ViewModels;
using System;
using System.Windows.Input;

namespace BRARATIX.Commands
{
    public class ChangeCertsEnvironmentTypeCommand : ICommand
    {
        private readonly OtherCertsVM otherCertsVM;
        private readonly UserCertsVM userCertsVM;

        public ChangeCertsEnvironmentTypeCommand(OtherCertsVM vm)
        {
            otherCertsVM = vm;
        }

        public ChangeCertsEnvironmentTypeCommand(UserCertsVM vm)
        {
            userCertsVM = vm;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// CanExecuteChanged is never raised, so the command stays enabled.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // Each constructor sets only one field; the other stays null and is skipped.
            if (otherCertsVM != null)
            {
                otherCertsVM.ChangeEnviroment();
            }
            if (userCertsVM != null)
            {
                userCertsVM.ChangeEnviroment();
            }
        }
    }
}
