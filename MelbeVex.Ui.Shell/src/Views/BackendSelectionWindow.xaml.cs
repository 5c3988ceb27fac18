using System.Windows;

namespace MelbeVex.Ui.Shell.Views;

/// <summary>
/// Interaction logic for BackendSelectionWindow.xaml
/// </summary>
public partial class BackendSelectionWindow : Window
{
    public BackendSelectionWindow()
    {
        InitializeComponent();
    }
}
