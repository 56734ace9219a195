using System.Windows;

namespace Ashita_Login
{
    public partial class App : Application
    {
    }

}
