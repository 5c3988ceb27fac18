/*
 * Main shell window code-behind that asks the user to confirm before closing and broadcasts the
 * answer.
 */
using System.ComponentModel;
using System.Windows;
using Prism.Events;
using MelbeVex.Ui.Infrastructure.Events;

namespace MelbeVex.Ui.Shell.Views;

/// <summary>
/// Interaction logic for Shell.xaml
/// </summary>
public partial class Shell
{
    private readonly IEventAggregator _eventAggregator;

    public Shell(IEventAggregator eventAggregator)
    {
        InitializeComponent();
        _eventAggregator = eventAggregator;
        Closing += OnClosing;
        // The view model connects to the backend once the window is loaded.
        Loaded += (sender, args) => (DataContext as ViewModels.ShellViewModel)?.Loaded.Execute();
    }

    private void OnClosing(object sender, CancelEventArgs cancelEventArgs)
    {
        // OnMainWindowClose makes the application exit once this window actually closes.
        Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
        var cancel = MessageBox.Show(this,
            MelbeVex.Ui.Infrastructure.Properties.Properties.CloseWarning,
            MelbeVex.Ui.Infrastructure.Properties.Properties.Warning,
            MessageBoxButton.OKCancel,
            MessageBoxImage.Warning) != MessageBoxResult.OK;

        // Publishes true only when the user pressed OK, which makes ShellViewModel close its
        // SignalR connection. Any other answer publishes false and cancels the close.
        _eventAggregator.GetEvent<ShellClosedEvent>().Publish(!cancel);
        cancelEventArgs.Cancel = cancel;
    }
}
