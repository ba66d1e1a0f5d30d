using Anywhere.SetupApp.ViewModel;
using System.Windows.Controls;

namespace Anywhere.SetupApp.Controls
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl
    {

        /// <summary>
        /// Builds the view; the server address box is declared in the XAML only.
        /// </summary>
        public MainView()
        {
            // Must run first, or antServerAdd stays null when accessed.
            InitializeComponent();
        }
    }
}
