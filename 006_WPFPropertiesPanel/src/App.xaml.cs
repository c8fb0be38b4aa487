using System.Windows;

namespace WPFPropertiesPanel
{
   public partial class App : Application { }
}
