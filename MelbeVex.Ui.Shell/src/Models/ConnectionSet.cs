/*
 * Wraps a stored UiConnection for editing in the connection setup dialog. It splits the
 * connection's "host:port" string into IpAddress and Port, and ConnectionString joins them back.
 * When built from a stored connection whose string parses, any later edit marks the set dirty.
 * Sets made with the parameterless constructor must be flagged dirty by whoever creates them.
 */
using MelbeVex.Ui.Infrastructure.Config;
using Prism.Mvvm;

namespace MelbeVex.Ui.Shell.Models;

public class ConnectionSet : BindableBase
{
    private string _ipAddress;
    private bool _isDirty;
    private string _name;
    private string _port;

    public ConnectionSet()
    {
    }

    public ConnectionSet(UiConnection connection)
    {
        Element = connection;

        _name = connection.Name;

        var connectionInformations = connection
            .ConnectionString
            ?.Split(new[] { ":" }, System.StringSplitOptions.None);

        // A string with no colon returns here, leaving address and port null and attaching no
        // dirty tracking. A null ConnectionString skips this check and still gets tracking.
        if (connectionInformations != null && connectionInformations.Length < 2)
        {
            return;
        }

        _ipAddress = connectionInformations?[0];
        _port = connectionInformations?[1];

        // Any notification other than IsDirty sets IsDirty, so editing Name, Port or IpAddress
        // marks the set unsaved. Excluding IsDirty stops the handler from reacting to its own
        // change.
        PropertyChanged += (sender, args) =>
        {
// ReSharper disable once StringLiteralTypo
            if (!args.PropertyName.Equals("IsDirty") || args.PropertyName.Equals("DisplayString"))
            {
                IsDirty = true;
            }
        };
    }

    public string ConnectionString => IpAddress + ":" + Port;

    public string DisplayString => Name + " - " + IpAddress + ":" + Port;

    public UiConnection Element { get; }

    public string IpAddress
    {
        get => _ipAddress;
        set
        {
            _ipAddress = value;
            RaisePropertyChanged(nameof(IpAddress));
            RaisePropertyChanged(nameof(DisplayString));
        }
    }

    public bool IsDirty
    {
        get => _isDirty;
        set
        {
            _isDirty = value;
            RaisePropertyChanged(nameof(IsDirty));
        }
    }

    /// <summary>
    /// Only sets created without a stored connection allow renaming.
    /// </summary>
    public bool IsNameEditable => Element == null;

    public string Name
    {
        get => _name;
        set
        {
            _name = value;
            RaisePropertyChanged(nameof(DisplayString));
        }
    }

    public string Port
    {
        get => _port;
        set
        {
            _port = value;
            RaisePropertyChanged(nameof(DisplayString));
        }
    }
}
