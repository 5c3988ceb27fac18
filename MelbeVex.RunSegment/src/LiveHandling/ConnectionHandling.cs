/*
 * Keeps a list of ConnectionResponse entries and pushes every entry to all clients of the LiveHub
 * SignalR hub after each change. AddInternalId records, per connection id, a list of internal ids
 * with their ip and port. AddOrUpdate and RemoveConnection copy those internal ids into the
 * matching response, and also the ips and ports for Application entries. All shared state is
 * guarded by a lock on _connections: each change takes a snapshot inside the lock and sends it
 * after the lock is released. The constructor seeds default entries from the user mode, purchased
 * features and app settings, and SendKeepAlive publishes a Prism KeepAliveChanged event for each
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.Event.Connections;
using Microsoft.AspNetCore.SignalR;
using Prism.Events;
using ServiceContracts.Publisher;

namespace MelbeVex.RunSegment.LiveHandling;

	/// <summary>
	/// Ip and port of one internal id recorded under a connection id; GetIps and GetPorts read them
	/// back in the order they were added.
	/// </summary>
	public class InternalConnectionInfo
	{
	    public string InternalId { get; set; }
	    public string Ip { get; set; }
	    public string Port { get; set; }
	}

	public class ConnectionHandling : IConnectionHandling
	{
	    /// <summary>
	    /// These names also serve as the connection ids of the default entries built in
	    /// DefaultConnections; BACKUP is only compared against entry names in SetRemoveConnection.
	    /// </summary>
	    private const string ANNOUNCER = "Announcer";
	    private const string BACKEND = "Backend";
	    private const string BACKUP = "Backup";
	    private const string SCOREBOARD = "Scoreboard";
	    private const string TELEVISION = "TV";
	    private const string SCORING = "Scoring";
	    private const string SCB_CONNECTION = "ScbConnection";
	    private const string TV_CONNECTION = "TvConnection";
	    private readonly IConfigurationHelper _configurationHelper;
	    private readonly IEventAggregator _eventAggregator;
	    private readonly IHubContext<LiveHub, ILive> _hubContext;
	    /// <summary>
	    /// Keyed by connection id; only accessed while the _connections lock is held, and a key is
	    /// dropped by RemoveInternalId once its list is empty.
	    /// </summary>
	    private readonly Dictionary<string, IList<InternalConnectionInfo>> _internalConnectionInfos;
	    private readonly IMapper _mapper;
	    private readonly IPermissionManagement _permissionManagement;
	    /// <summary>
	    /// Also the lock object for both collections, so every read or write of either one must
	    /// happen inside lock ( _connections ).
	    /// </summary>
	    private readonly IList<ConnectionResponse> _connections = new List<ConnectionResponse>();

		public ConnectionHandling( IEventAggregator eventAggregator, IPermissionManagement permissionManagement, IMapper mapper, IConfigurationHelper configurationHelper, IHubContext<LiveHub, ILive> hubContext )
		{
			_eventAggregator = eventAggregator;
			_permissionManagement = permissionManagement;
			_configurationHelper = configurationHelper;
			_mapper = mapper;
			_internalConnectionInfos = new Dictionary<string, IList<InternalConnectionInfo>>();
			_hubContext = hubContext;

			// Runs last, after every field is assigned, because it calls AddOrUpdate, which reads
			// _internalConnectionInfos and sends updates through _hubContext.
			DefaultConnections();
		}

		/// <summary>
		/// A repeated internal id keeps its first ip and port. Nothing is sent to clients here; the
		/// id appears in a response only when AddOrUpdate or RemoveConnection next refreshes that
		/// entry.
		/// </summary>
		public void AddInternalId( string connectionId, string internalId, string ip, string port )
		{
			lock ( _connections )
			{
				if ( !_internalConnectionInfos.ContainsKey( connectionId ) )
				{
				    _internalConnectionInfos.Add( connectionId, new List<InternalConnectionInfo>() );
				}

				var internalIdHit = _internalConnectionInfos[connectionId].FirstOrDefault( info => string.Equals( info.InternalId, internalId ) );
				if ( internalIdHit != null )
				{
				    return;
				}

				_internalConnectionInfos[connectionId].Add( new InternalConnectionInfo { InternalId = internalId, Ip = ip, Port = port } );
			}
		}

		public void AddOrUpdate( ConnectionResponse connectionResponse )
		{
		    // Cleared before the response is stored or mapped, so an added or updated entry starts
		    // out without the removal flag.
		    connectionResponse.Remove = false;

		    IList<ConnectionResponse> connections;
			lock ( _connections )
			{
				var connInfo = FindConnection( connectionResponse.ConnectionId );
				if ( connInfo == null )
				{
				    // A new entry stores the passed object itself and fills it with the internal
				    // ids already recorded for its connection id.
				    connectionResponse.InternalIds = GetInternalIds( connectionResponse.ConnectionId );
				    if ( connectionResponse.Type == ConnectionTypeDto.Application ) 
				    {
				        connectionResponse.Ips = GetIps(connectionResponse.ConnectionId);
                        connectionResponse.Ports = GetPorts(connectionResponse.ConnectionId);
				    }
					_connections.Add( connectionResponse );
				}
				else
				{
					// AutoMapper copies the incoming fields onto the stored entry; InternalIds is
					// then rebuilt from the dictionary, so the mapped value does not stay.
					_mapper.Map( connectionResponse, connInfo );
					connInfo.InternalIds = GetInternalIds( connInfo.ConnectionId );
				    // The check uses the incoming response's type, so ips and ports refresh only
				    // when the caller sends Application.
				    if ( connectionResponse.Type == ConnectionTypeDto.Application ) 
				    {
				        connInfo.Ips = GetIps( connInfo.ConnectionId );
				        connInfo.Ports = GetPorts( connInfo.ConnectionId );
				    }				
                }
			    // Snapshot taken under the lock; the hub calls run after it is released, so
			    // sending never holds the lock.
			    connections = _connections.ToArray();
			}

			SendAllConnectionUpdates( connections );
		}

	    public IList<string> GetInternalIds(string connectionId)
		{
			lock ( _connections )
			{
				// An unknown connection id gives an empty list, not null.
				if ( !_internalConnectionInfos.TryGetValue( connectionId, out var internalId ) )
				{
				    IList<InternalConnectionInfo> connections = new List<InternalConnectionInfo>();
                    internalId = connections;
				}

				return internalId.Select( info => info.InternalId ).ToList();
			}
		}

		public void RemoveConnection( ConnectionResponse connectionResponse )
		{
		    IList<ConnectionResponse> connections;
			lock ( _connections )
			{
				var connInfo = FindConnection( connectionResponse.ConnectionId );
				if ( connInfo == null )
				{
					// If the connection id is not listed, the entry is found by the internal id it
					// still holds, which is then removed from that entry's connection id.
					connInfo = _connections.FirstOrDefault( response => response.InternalIds.Contains( connectionResponse.InternalId ) );
					if ( connInfo == null )
					{
					    return;
					}
				}
				RemoveInternalId( connInfo.ConnectionId, connectionResponse.InternalId );

				connInfo.InternalIds = GetInternalIds( connInfo.ConnectionId );
                connInfo.Ips = GetIps( connInfo.ConnectionId );
			    connInfo.Ports = GetPorts( connInfo.ConnectionId );

			    var connectionEmpty = connInfo.InternalIds.Count <= 0;
				// Only an entry left with no internal id is marked for removal; one that keeps
				// other internal ids stays listed, as it stays in the server list.
				if ( connectionEmpty )
				{
				    connInfo.Connected = false;
				    SetRemoveConnection( connInfo );
				}

			    // The snapshot is taken before the entry leaves the list, so clients still get its
			    // final state with Connected false and any Remove flag.
			    connections = _connections.ToArray();
                if ( connectionEmpty )
				{
				    _connections.Remove(connInfo);
				}
			}

			SendAllConnectionUpdates( connections );
		}

		public void SendKeepAlive()
		{
		    IList<ConnectionResponse> connections;
			lock ( _connections )
			{
			    // Each entry reports its stored Connected value; no connection is probed here.
			    connections = _connections.ToArray();
			}

			foreach ( var connectionResponse in connections )
			{
				_eventAggregator
					.GetEvent<KeepAliveChanged>()
					.Publish( new KeepAliveStatus { ConnectionId = connectionResponse.ConnectionId, IsAlive = connectionResponse.Connected } );
			}
		}

		public void UpdateAllConnectionStatus()
		{
		    IList<ConnectionResponse> connections;
			lock ( _connections )
			{
			    connections = _connections.ToArray();
			}

			SendAllConnectionUpdates( connections );
		}

		public void UpdateConnectionState( string connectionId, bool connected )
		{
		    IList<ConnectionResponse> connections;
			lock ( _connections )
			{
				var connInfo = FindConnection( connectionId );
				if ( connInfo != null )
				{
				    // An unknown id changes nothing, but every entry is still sent.
				    connInfo.Connected = connected;
				}

			    connections = _connections.ToArray();
			}

			SendAllConnectionUpdates( connections );
		}

		private void DefaultConnections()
		{
		    // Example: in Scb mode TvConnection is written as False and ScbConnection as True
		    // before the checks below, so TV is left out and Scoreboard is added; in any other
		    // mode both config checks return true, so TV depends only on the purchased feature and
		    // Scoreboard is skipped.
		    var userMode = _permissionManagement.GetUserMode();

		    SetTvConnectionConfigs( userMode );
		    SetScbConnectionConfigs( userMode );
		    var backend = new ConnectionResponse { Name = BACKEND, ConnectionId = BACKEND, Type = ConnectionTypeDto.Application, InternalIds = new List<string>() };
            AddOrUpdate( backend );
            var scoring = new ConnectionResponse { Name = SCORING, ConnectionId = SCORING, Type = ConnectionTypeDto.Application, InternalIds = new List<string>() };
            AddOrUpdate( scoring );

		    if ( _permissionManagement.IsFeaturePurchased( PermissionForFeature.AnnouncerScreen ) )
			{
				var announcer = new ConnectionResponse { Name = ANNOUNCER, ConnectionId = ANNOUNCER, Type = ConnectionTypeDto.Application, InternalIds = new List<string>() };
				AddOrUpdate( announcer );
			}
		    if ( _permissionManagement.IsFeaturePurchased( PermissionForFeature.TelevisionScreen ) && GetTvConnectionConfig( userMode ) )
		    {
		        var television = new ConnectionResponse { Name = TELEVISION, ConnectionId = TELEVISION, Type = ConnectionTypeDto.Application, InternalIds = new List<string>() };
		        AddOrUpdate( television );
            }
		    if ( userMode != UserMode.Scb )
		    {
		        return;
		    }
		    if ( !GetScbConnectionConfig( userMode ) )
		    {
		        return;
		    }
	        var scoreboard = new ConnectionResponse { Name = SCOREBOARD, ConnectionId = SCOREBOARD, Type = ConnectionTypeDto.Application, InternalIds = new List<string>() };
            AddOrUpdate( scoreboard );
		}

		private ConnectionResponse FindConnection( string connectionId )
		{
			return _connections.FirstOrDefault( response => string.Equals( response.ConnectionId, connectionId ) );
		}

        private List<string> GetIps( string connectionId )
        {
            // An unknown connection id gives an empty list, as in GetInternalIds.
            if ( !_internalConnectionInfos.TryGetValue( connectionId, out var internalConnections ) )
            {
                IList<InternalConnectionInfo> connections = new List<InternalConnectionInfo>();
                internalConnections = connections;
            }

            return internalConnections.Select( info => info.Ip ).ToList();
        }

        private List<string> GetPorts( string connectionId )
        {
            if ( !_internalConnectionInfos.TryGetValue( connectionId, out var internalConnections ) )
            {
                IList<InternalConnectionInfo> connections = new List<InternalConnectionInfo>();
                internalConnections = connections;
            }

            return internalConnections.Select( info => info.Port ).ToList();
        }

        private bool GetScbConnectionConfig(UserMode userMode) 
        {
            // Outside Scb mode this is true without reading the setting.
            return userMode != UserMode.Scb || _configurationHelper.GetAppSettings<bool>( SCB_CONNECTION );
        }

		private bool GetTvConnectionConfig( UserMode userMode )
		{
		    return userMode != UserMode.Scb || _configurationHelper.GetAppSettings<bool>( TV_CONNECTION );
		}

		private void RemoveInternalId( string connectionId, string internalId )
		{
		    if ( !_internalConnectionInfos.TryGetValue( connectionId, out var connections ) )
			{
			    return;
			}

			var connection = connections.FirstOrDefault( info => string.Equals( info.InternalId, internalId ) );
			if ( connection != null )
			{
				_internalConnectionInfos[connectionId].Remove( connection );
			}

			// The key is dropped once its list is empty, so later lookups take the empty-list
			// fallback.
			if ( _internalConnectionInfos[connectionId].Count <= 0 )
			{
				_internalConnectionInfos.Remove( connectionId );
			}
		}

		private void SendAllConnectionUpdates( IList<ConnectionResponse> connections )
		{
		    foreach (var connection in connections)
		    {
                // Every entry in the snapshot is sent, not only the one that changed, with one
                // call per entry.
                _hubContext.Clients.All.ConnectionChanged(connection);
            }
		}

		private static void SetRemoveConnection( ConnectionResponse connection )
		{
		    // Only non-Application entries or one named Backup get the flag; other Application
		    // entries emptied by RemoveConnection go out with Remove false.
		    if ( connection.Type != ConnectionTypeDto.Application || string.Equals( connection.Name, BACKUP ) )
		    {
		        connection.Remove = true;
		    }
		}

		private void SetScbConnectionConfigs(UserMode userMode)
		{
		    if ( userMode != UserMode.Scb )
		    {
		        return;
		    }
            // Written and saved on every construction in Scb mode, so GetScbConnectionConfig then
            // returns true.
            _configurationHelper.ChangeAppSettings( SCB_CONNECTION , "True" );
		    _configurationHelper.Save();
        }

		private void SetTvConnectionConfigs( UserMode userMode )
		{
		    if ( userMode != UserMode.Scb )
		    {
                return;
		    }
            _configurationHelper.ChangeAppSettings( TV_CONNECTION , "False" );
            _configurationHelper.Save();
        }
	}
