using System.Windows;

namespace PritaRel
{
    public partial class App : Application
    {
    }
}
