/*
 * Keeps a live list of backend connections for display, sorted by Name through a
 * ListCollectionView over an observable collection. Three sources feed it. ConnectionChanged
 * pushes from the live handler add, update or remove rows matched by ConnectionId.
 * GetKeepAliveStatus pushes set IsAlive on the matching row. The ConnectionStatusChangedEvent
 * either clears every row when the backend link is Disconnected or sets IsConnected on the row
 * with the same Name. Adds, removals and clears of the collection go through the application
 * dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Interfaces;
using MelbeVex.Ui.Infrastructure.Permissions;
using Microsoft.AspNetCore.SignalR.Client;
using Prism.Events;
using ServiceContracts.Publisher;

namespace MelbeVex.Ui.Settings.ViewModels.Connections
{
    public class ConnectionsStateViewModel : ViewModelBase
    {
        public ObservableCollection<ConnectionInfoViewModel> ConnectionInfos { get; }

        public ICollectionView ConnectionInfosView { get; }

        public IPermissionProvider PermissionProvider { get; set; }

        /// <summary>
        /// constructor for designer
        /// </summary>
        public ConnectionsStateViewModel()
        {            
        }

        public ConnectionsStateViewModel(ILiveHandler liveHandler, IEventAggregator eventAggregator)
        {
            ConnectionInfos = new ObservableCollection<ConnectionInfoViewModel>();
            // Sorting happens only in the view; the underlying collection keeps arrival order.
            ConnectionInfosView = new ListCollectionView(ConnectionInfos)
            {
                SortDescriptions = { new SortDescription(nameof(ConnectionInfoViewModel.Name), ListSortDirection.Ascending) }
            };
            // The hub method name is taken from the handler's own name via nameof.
            liveHandler.On<ConnectionResponse>(nameof(ConnectionChanged), ConnectionChanged);
            liveHandler.On<KeepAliveStatus>("GetKeepAliveStatus", KeepAliveChanged);
            eventAggregator.GetEvent<ConnectionStatusChangedEvent>().Subscribe(OnConnectionChanged);
        }

        /// <summary>
        /// The lookup runs on the calling thread before anything is dispatched. A Remove for an
        /// unknown ConnectionId is ignored. Any other unknown id becomes a new row that is filled
        /// before it reaches the UI thread. A known id is removed or refreshed in place inside the
        /// dispatcher call.
        /// </summary>
        private void ConnectionChanged(ConnectionResponse connection)
        {
            var connectionInfo = ConnectionInfos.FirstOrDefault(x => x.ConnectionId.Equals(connection.ConnectionId));
            if (connectionInfo == null)
            {
                if (connection.Remove)
                {
                    return;
                }
                var viewModel = new ConnectionInfoViewModel();
                SetInfo(viewModel, connection);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ConnectionInfos.Add(viewModel);
                });                
                return;
            }
            Application.Current?.Dispatcher.Invoke(() =>
            {
                if (connection.Remove)
                {
                    ConnectionInfos.Remove(connectionInfo);
                    return;
                }
                SetInfo(connectionInfo, connection);
            });            
        }

        /// <summary>
        /// Builds the multi-line detail text. The host part is added only when HostIp is non-empty,
        /// then the type description, then one numbered line per entry of Ips, pairing Ips[i] with
        /// Ports[i], so Ports needs at least as many entries as Ips. Example: HostIp "hostA",
        /// HostPort 5000, type description "Server", Ips ["n1","n2"] and Ports [81,82] give " -
        /// hostA:5000 - Server", then "1 - n1:81" and "2 - n2:82" on separate lines.
        /// </summary>
        private static string GetConnectionInfo(ConnectionResponse connectionResponse)
        {
            var output = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(connectionResponse.HostIp))
            {
                output.Append(" - ");
                output.Append(connectionResponse.HostIp);
                output.Append(":");
                output.Append(connectionResponse.HostPort);
            }
            output.Append(" - ");
            output.Append(EnumHelper.Description(connectionResponse.Type));
            for (var i = 0; i < connectionResponse.Ips.Count; i++)
            {
                output.Append(Environment.NewLine);
                output.Append(i + 1);
                output.Append(" - ");
                output.Append(connectionResponse.Ips[i]);
                output.Append(":");
                output.Append(connectionResponse.Ports[i]);
            }
            return output.ToString();
        }

        /// <summary>
        /// Unknown ids are ignored. No dispatcher is used here, so IsAlive raises its change
        /// notification on whichever thread the live handler calls back on.
        /// </summary>
        private void KeepAliveChanged(KeepAliveStatus keepAliveStatus)
        {
            var connectionInfo = ConnectionInfos.FirstOrDefault(x => x.ConnectionId.Equals(keepAliveStatus.ConnectionId));
            if (connectionInfo != null)
            {
                connectionInfo.IsAlive = keepAliveStatus.IsAlive;
            }
        }

        private void OnConnectionChanged(ConnectionFrontendStateDto connectionFrontendStateDto)
        {
            if (connectionFrontendStateDto.ConnectionState == HubConnectionState.Disconnected)
            {
                //clear all when connection to backend is down
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ConnectionInfos.Clear();
                });                
                return;
            }
            // update only for front end connection state
            var connectionInfo =
                ConnectionInfos.FirstOrDefault(x => x.Name.Equals(connectionFrontendStateDto.ConnectionName));
            // Matching uses the frontend ConnectionName against Name rather than ConnectionId; a
            // name with no row changes nothing.
            if (connectionInfo != null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Any state other than Connected, such as Connecting or Reconnecting, sets
                    // IsConnected to false.
                    connectionInfo.IsConnected = connectionFrontendStateDto.ConnectionState == HubConnectionState.Connected;
                });
            }
        }

        /// <summary>
        /// Copies every shown field from the response; for an existing row this runs inside the
        /// dispatcher call, so the notifying setters fire on the UI thread. Count stays empty when
        /// there are no internal ids: 0 ids gives "" and 3 ids gives "3".
        /// </summary>
        private static void SetInfo(ConnectionInfoViewModel connectionInfoViewModel, ConnectionResponse connection)
        {
            connectionInfoViewModel.ConnectionId = connection.ConnectionId;
            connectionInfoViewModel.Name = connection.Name;
            connectionInfoViewModel.ConnectionInfo = GetConnectionInfo(connection);
            connectionInfoViewModel.IsConnected = connection.Connected;
            connectionInfoViewModel.Count = connection.InternalIds.Count > 0 ? connection.InternalIds.Count.ToString() : string.Empty;
        }
    }
}
