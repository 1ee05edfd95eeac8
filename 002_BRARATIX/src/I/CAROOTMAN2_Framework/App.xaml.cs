using System.Windows;

namespace I.CAROOTMAN2_Framework
{
    public partial class App : Application
    {
    }
}
