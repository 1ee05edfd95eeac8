/*
 * Passes the command parameter, untyped, to the view model's install-or-remove method and awaits
 * it. The command is always enabled and never raises CanExecuteChanged.
 */
using BRARATIX.ViewModels;
using System;
using System.Windows.Input;

namespace BRARATIX.Commands
{
    /// <summary>
    /// Installs or removes the certificate row given as the parameter.
    /// </summary>
    public class InstallUninstallCertCommandAsync : ICommand
    {
        private readonly CaCertsVM vm;

        public InstallUninstallCertCommandAsync(CaCertsVM vm)
        {
            this.vm = vm;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public async void Execute(object parameter)
        {
            await vm.InstallUninstallCertAsync(parameter);
        }
    }
}
