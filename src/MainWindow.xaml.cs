using Anywhere.SetupApp.ViewModel;
using System.Windows.Input;
using Anywhere.SetupApp.Utils;

namespace Anywhere.SetupApp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        #region Constructor
        /// <summary>
        /// MainWindow constructor.
        /// </summary>
        public MainWindow()
        {
            // Runs before InitializeComponent, so no window is created when IIS is missing;
            // Exit(0) ends the process with a success code.
            if (!IIsDetect.IsInstalled())
            {
                System.Windows.MessageBox.Show("Internet Information Services must be installed", "Error",
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                System.Environment.Exit(0);
            }

            InitializeComponent();

            //Set up the datacontext with the ViewModel
            var vm = new ViewModel.ViewModel();
            DataContext = vm;
            vm.CheckForAppUpdate();
        }
        #endregion

        private void OnTitleBarClick(object sender, MouseButtonEventArgs e)
        {
            //The window can be dragged by its title bar
            DragMove();
        }

        private void OnCloseMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Settings are saved before Close so they are stored even though the window goes away
            // on this click.
            var vm = (ViewModel.ViewModel)DataContext;
            vm.SaveAnywhere();

            Close();
            // Marks the event handled so it stops routing to the title bar grid, which would
            // otherwise start DragMove on a closing window.
            e.Handled = true;
        }
    }
}
