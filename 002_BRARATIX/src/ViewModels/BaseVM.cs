/*
 * Supplies property-change notification for view models: OnPropertyChanged raises PropertyChanged
 * with the given property name, and does nothing when no handler is attached.
 */
using System.ComponentModel;

namespace BRARATIX.ViewModels
{
    public class BaseVM : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
