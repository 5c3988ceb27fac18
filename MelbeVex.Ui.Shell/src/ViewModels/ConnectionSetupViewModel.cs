/*
 * Drives the connection setup dialog. Initialize loads every stored connection into
 * ConnectionSettings and selects the configured current one. The commands then add, remove or save
 * sets through IConfigurationWrapper. Each remove or save reloads the list from configuration, so
 * the ConnectionSet instances are replaced afterwards. Selecting a named set immediately persists
 * it as the current connection.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Config;
using MelbeVex.Ui.Shell.Models;

namespace MelbeVex.Ui.Shell.ViewModels;

public class ConnectionSetupViewModel : ViewModelBase
{
    private readonly IConfigurationWrapper _configurationWrapper;
    private bool _isDirty;
    private ConnectionSet _selectedConnectionSet;

    public ConnectionSetupViewModel(IConfigurationWrapper configurationWrapper)
    {
        _configurationWrapper = configurationWrapper;

        ConnectionSettings = new ObservableCollection<ConnectionSet>();

        CommandAddConnection = new DelegateCommand(OnAddConnection);
        CommandRemoveConnection = new DelegateCommand(
            OnRemoveConnection,
            () => SelectedConnectionSet != null);
        // Save is enabled only when some set has unsaved edits and the selected set has a
        // non-empty name. A null selection or null name makes the comparison false.
        CommandSaveConnection = new DelegateCommand(
            OnSaveConnection,
            () => ConnectionSettings.Any(cs => cs.IsDirty) &&
                  SelectedConnectionSet?.Name?.Length > 0);
        // Connect stays blocked while any set is dirty, so the dialog can only close after edits
        // are saved.
        CommandConnect = new DelegateCommand<Window>(
            OnConnect,
            _ => !ConnectionSettings.Any(cs => cs.IsDirty));
    }

    public DelegateCommand CommandAddConnection { get; set; }

    public DelegateCommand<Window> CommandConnect { get; set; }

    public DelegateCommand CommandRemoveConnection { get; set; }

    public DelegateCommand CommandSaveConnection { get; set; }

    public ObservableCollection<ConnectionSet> ConnectionSettings { get; }

    public bool IsDirty
    {
        get => _isDirty;
        set
        {
            _isDirty = value;
            RaisePropertyChanged();
        }
    }

    public ConnectionSet SelectedConnectionSet
    {
        get => _selectedConnectionSet;
        set
        {
            // Each selection change, including the one made inside Initialize, is written to
            // configuration as the current connection.
            _selectedConnectionSet = value;
            SetCurrentConnection();
            RaisePropertyChanged();
        }
    }

    public void Initialize()
    {
        ConnectionSettings.Clear();
        var availableOptions = _configurationWrapper.GetAllConnections();
        foreach (var availableOption in availableOptions)
        {
            ConnectionSettings.Add(new ConnectionSet(availableOption));
        }

        var setting = _configurationWrapper.GetUiSettings()?.Current;

        // When the stored current name matches no connection, the first entry is selected instead,
        // or null if the list is empty.
        var currentSetting = availableOptions
            .FirstOrDefault(connection => string.Equals(connection.Name, setting));

        SelectedConnectionSet = currentSetting != null
            ? ConnectionSettings.FirstOrDefault(s => s.Name.Equals(currentSetting.Name))
            : ConnectionSettings.FirstOrDefault();
    }

    private void OnAddConnection()
    {
        // A new set has no Element, so its name is editable. It starts dirty so Save can pick it
        // up once it has a name.
        var newConnection = new ConnectionSet
        {
            IsDirty = true,
            Name = string.Empty
        };

        ConnectionSettings.Add(newConnection);

        SelectedConnectionSet = newConnection;
    }

    private static void OnConnect(Window window)
    {
        window.DialogResult = true;
        window.Close();
    }

    private void OnRemoveConnection()
    {
        // Removal is by name; the command's can-execute check guarantees a selection here.
        var name = SelectedConnectionSet.Name;

        _configurationWrapper.RemoveConnection(name);
        _configurationWrapper.SaveUiSettings();

        Initialize();
    }

    private void OnSaveConnection()
    {
        // Each dirty set is stored under its Name with its rebuilt host:port string, and its flag
        // is then cleared.
        foreach (var connectionSetSave in ConnectionSettings.Where(s => s.IsDirty))
        {
            _configurationWrapper.SetConnection(connectionSetSave.Name, connectionSetSave.ConnectionString);
            connectionSetSave.IsDirty = false;
        }

        _configurationWrapper.SaveUiSettings();

        // The selection is persisted before Initialize rebuilds the list and reselects by the
        // stored current name.
        SetCurrentConnection();
        Initialize();
    }

    private void SetCurrentConnection()
    {
        // Empty names, such as new unsaved sets, are never stored as the current connection.
        if (SelectedConnectionSet == null || SelectedConnectionSet.Name.Length <= 0)
        {
            return;
        }

        _configurationWrapper.SetCurrentConnection(SelectedConnectionSet.Name);

        _configurationWrapper.SaveUiSettings();
    }
}
