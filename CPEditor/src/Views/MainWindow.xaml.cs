using System.Windows;
using CPEditor.ViewModels;

namespace CPEditor.Views
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // Built after InitializeComponent: the model sets this window's title while it loads
            // the files named on the command line.
            DataContext = new MainEditorModel();
        }

        private void Window_Drop(object sender, DragEventArgs e)
        {
            ((MainEditorModel) DataContext).DropCommand.Execute(e.Data);
        }
    }
}
