/*
 * Holds the menu commands of the other-certificates page. The abstract base keeps a view model and
 * one OtherCertsType, and on each execution it asks the view model to switch to that type,
 * ignoring the parameter. The three subclasses only fix which type it is, so adding a kind means
 * writing a new subclass that passes its enum value to the base constructor.
 */
using BRARATIX.ViewModels;
using System;
using System.Windows.Input;

namespace BRARATIX.Commands
{
    /// <summary>
    /// Shows one kind of the other certificates; each subclass is one menu button.
    /// </summary>
    public abstract class ShowOtherCertsTypeCommand : ICommand
    {
        private readonly OtherCertsVM vm;
        /// <summary>
        /// This is fixed at construction, so each instance always shows the same kind.
        /// </summary>
        private readonly OtherCertsType type;

        protected ShowOtherCertsTypeCommand(OtherCertsVM vm, OtherCertsType type)
        {
            this.vm = vm;
            this.type = type;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            vm.ChangeOtherCertsType(type);
        }
    }

    public class ShowTsaServerCertsCommand : ShowOtherCertsTypeCommand
    {
        public ShowTsaServerCertsCommand(OtherCertsVM vm) : base(vm, OtherCertsType.TsaServerCertificates)
        {
        }
    }

    public class ShowTsaVerificationCertsCommand : ShowOtherCertsTypeCommand
    {
        public ShowTsaVerificationCertsCommand(OtherCertsVM vm) : base(vm, OtherCertsType.TsaVerificationCertificates)
        {
        }
    }

    public class ShowOtherVerificationCertsCommand : ShowOtherCertsTypeCommand
    {
        public ShowOtherVerificationCertsCommand(OtherCertsVM vm) : base(vm, OtherCertsType.OtherVerificationCertificates)
        {
        }
    }
}
