/*
 * Shows a configuration page whose bindings read from the shared DataServer.Status object,
 * assigned as its DataContext when the page loads.
 */
using System.Windows;
using System.Windows.Controls;
using UIData;

namespace Designer
{
    /// <summary>
    /// ConfigurationPage.xaml 的交互逻辑
    /// </summary>
    public partial class ConfigurationPage : Page
    {
        public ConfigurationPage()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = DataServer.Status;
        }
    }
}
