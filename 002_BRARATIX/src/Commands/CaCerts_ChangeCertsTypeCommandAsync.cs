using BRARATIX.ViewModels;
using System;
using System.Windows.Input;

namespace BRARATIX.Commands
{
    /// <summary>
    /// The environment button of the CA pages: switches between production and test, or shows the
    /// development certificates while Dev mode is on.
    /// </summary>
    public class CaCerts_ChangeCertsTypeCommandAsync : ICommand
    {
        private readonly CaCertsVM vm;

        public CaCerts_ChangeCertsTypeCommandAsync(CaCertsVM vm)
        {
            this.vm = vm;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Dev mode leaves IsTest as it is, so the next switch goes on from production or test.
        /// </summary>
        public async void Execute(object parameter)
        {
            if (vm.IsDev)
            {
                await vm.ChangeCertsTypeAsync(CertsEnviromentType.DevCerts);
                return;
            }
            vm.IsTest = !vm.IsTest;
            await vm.ChangeCertsTypeAsync(vm.IsTest ? CertsEnviromentType.TestCerts : CertsEnviromentType.ProdCerts);
        }
    }
}
