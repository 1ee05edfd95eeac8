using BRARATIX.UserControls;
using BRARATIX.ViewModels;
using System;
using System.Windows.Input;

namespace BRARATIX.Commands
{
    /// <summary>
    /// Saves the selected certificate through the SaveCertButton given as the parameter.
    /// </summary>
    public class SaveCertCommand : ICommand
    {
        private readonly CaCertsVM vm;

        public SaveCertCommand(CaCertsVM vm)
        {
            this.vm = vm;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            vm.SaveCert(parameter as SaveCertButton);
        }
    }
}
