using System.Windows;

namespace ValleTra.Example
{
    public partial class App : Application
    {
    }
}
