using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Omg.Dds.Subscription;

using Renlarex.Dds.Domain;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    using Exception = System.Exception;

#pragma warning disable CA1001
    /// <summary>
    /// Tracks which peer bus network managers are present, keyed by their DDS instance handle. It
    /// publishes the local metadata as JSON in the participant user data QoS. All state changes run
    /// under _interfaceLock.
    /// </summary>
    internal sealed class InventoryManager : IDisposable
#pragma warning restore CA1001
    {
        /// <summary> Is fired when the presence of a Bus Network Manager has changed (connection and departures) </summary>
        public event EventHandler<BusPresenceChangedEventArgs> BusPresenceChanged;

        /// <summary> Is fired asynchronously when an error occurred while handling or publishing the bus network metadata. </summary>
        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

        private readonly object _interfaceLock;
        private readonly List<string> _originalPartitions;
        private readonly ILoggingManager _loggingManager;
        private readonly KeyValuePair<string, string> _logBusNetworkManagerNameProperty;
        /// <summary> Contains the handles of the participants that are connected </summary>
        private readonly ConcurrentDictionary<InstanceHandle, BusNetworkManagerMetadata> _connectedParticipants;
        private bool _enabled, _disposed, _initialized;
        private DomainParticipant _participant;
        private DomainParticipantQos _participantQos;
        private SerializedBusNetworkManagerMetadata _localBusMetadata;

        /// <summary>
        /// get the inventory of BusNetworkManager we currently know of. Initally it will hold the local one
        /// </summary>
        public ReadOnlyActualCollection<BusNetworkManagerMetadata> Inventory
        {
            get
            {
                Fence.CheckCallerNotDisposed(this._disposed, nameof(InventoryManager), nameof(Inventory));

                // Wraps the dictionary's current Values, so it holds only peers seen as Connected.
                // The local manager is never added to it.
                return new ReadOnlyActualCollection<BusNetworkManagerMetadata>(this._connectedParticipants.Values);
            }
        }

        /// <summary>
        /// Built once per type, for example
        /// "DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager: InventoryManager".
        /// </summary>
        private static readonly string _logMessagePrefix = string.Format(CultureInfo.InvariantCulture, "{0}: {1}", typeof(InventoryManager).Namespace, nameof(InventoryManager));

        /// <summary>
        /// Inventory manager constructor
        /// </summary>
        /// <param name="loggingManager">Logging manager</param>
        /// <param name="busNetworkManagerName">Name of the bus network manager owning this Invetory mananger. This is more a convention not to use the RENLAREX participant name for identity purposes, but this name</param>
        public InventoryManager(ILoggingManager loggingManager,
                                string busNetworkManagerName)
        {
            this._logBusNetworkManagerNameProperty = new KeyValuePair<string, string>("ManagerName", busNetworkManagerName);

            this._interfaceLock = new Object();
            this._originalPartitions = new List<string>();
            this._loggingManager = loggingManager;
            this._connectedParticipants = new ConcurrentDictionary<InstanceHandle, BusNetworkManagerMetadata>();
        }

        /// <summary>
        /// Initalize the inventory manager
        /// </summary>
        /// <param name="domainParticipant">Associated domain particicpant</param>
        /// <param name="domainParticipantQos">And the qos of the domain participant</param>
        /// <param name="busNetworksIds">List of bus network ids the participant belongs to so that we can treat multiple participants into one Bus Network Manager as one</param>
        /// <param name="authorizationProperties">authorization properties</param>
        public void Initialize(DomainParticipant domainParticipant,
                               DomainParticipantQos domainParticipantQos,
                               IEnumerable<string> busNetworksIds,
                               IDictionary<string, string> authorizationProperties)
        {
            lock (this._interfaceLock)
            {
                Fence.CheckCallerNotDisposed(this._disposed, nameof(InventoryManager), nameof(Initialize));

                if (!this._initialized)
                {
                    this._participant = domainParticipant;
                    this._participantQos = domainParticipantQos;
                    // The same list instance becomes the published Partitions, so clearing it in
                    // DeInitialize also empties _localBusMetadata.Partitions.
                    this._originalPartitions.AddRange(busNetworksIds);

                    // A caller's Dictionary is kept by reference and is not copied. Any other
                    // IDictionary implementation is copied into a new Dictionary.
                    var immutableAuthorizationProperties = authorizationProperties as Dictionary<string, string>;

                    if (immutableAuthorizationProperties == null)
                    {
                        immutableAuthorizationProperties = new Dictionary<string, string>(authorizationProperties);
                    }

                    this._localBusMetadata = new SerializedBusNetworkManagerMetadata()
                    {
                        AuthorizationProperties = immutableAuthorizationProperties,
                        ConnectionStatus = ConnectionStatus.Disconnected,
                        Partitions = this._originalPartitions
                    };

                    // The first publish announces Disconnected. Peers only see Connected after
                    // Enable.
                    this.PublishLocalUserData();

                    // This is set only after publishing. A failing publish is logged and reported,
                    // but initialization still completes.
                    this._initialized = true;
                }
            }
        }

        /// <summary>
        /// Enable the inventory manager
        /// </summary>
        public void Enable()
        {
            lock (this._interfaceLock)
            {
                Fence.CheckCallerNotDisposed(this._disposed, nameof(InventoryManager), nameof(Enable));
                Fence.CheckCallerInitialized(this._initialized, nameof(Enable));

                if (!this._enabled)
                {
                    // The flag is set before polling so that discovery callbacks arriving while
                    // polling are not dropped by the _enabled check.
                    this._enabled = true;

                    // Peers discovered before Enable may not raise a callback again, so they are
                    // entered here before Connected is announced.
                    this.PollParticipantInfo();

                    this.UpdateLocalConnectionStatus(ConnectionStatus.Connected);
                }
            }
        }

        /// <summary>
        /// Disable the inventory manager
        /// </summary>
        public void Disable()
        {
            lock (this._interfaceLock)
            {
                // The disposed and initialized checks sit inside this branch, so Disable on a
                // manager that is not enabled is always a silent no-op.
                if (this._enabled)
                {
                    Fence.CheckCallerNotDisposed(this._disposed, nameof(InventoryManager), nameof(Disable));
                    Fence.CheckCallerInitialized(this._initialized, nameof(Disable));

                    // Disconnected is published before the inventory is cleared. Clear raises no
                    // BusPresenceChanged events for the dropped peers.
                    this.UpdateLocalConnectionStatus(ConnectionStatus.Disconnected);
                    this._connectedParticipants.Clear();

                    this._enabled = false;
                }
            }
        }

        /// <summary>
        /// De-initializing the inventory manager
        /// </summary>
        public void DeInitialize()
        {
            lock (this._interfaceLock)
            {
                Fence.CheckCallerNotDisposed(this._disposed, nameof(InventoryManager), nameof(DeInitialize));

                if (this._initialized)
                {
                    // This must run while _participant and _participantQos are still set, because
                    // publishing writes through them.
                    this.UpdateLocalConnectionStatus(ConnectionStatus.Disconnected);
                    this._connectedParticipants.Clear();

                    this._participant = null;
                    this._participantQos = null;

                    this._originalPartitions.Clear();

                    this._enabled = false;
                    this._initialized = false;
                }
            }
        }

        /// <summary>
        /// Handle a ParticipantInfo callback. Note that we are multi-threaded and we must be reentrant on all things we touch outside of the lock.
        /// The lock is mostly taken to handle the changes in the inventory and to prevent toggling connection status while hadling different metadata updates.
        /// As RENLAREX can not garantee the order in which partition arrive with respect to metadata, the IDM calls this function possibly recursively in different threads.
        /// </summary>
        /// <param name="sampleInfo">The sample info of the participant information</param>
        /// <param name="sample">The particpant built in topic being updated</param>
        public void OnParticipantDataUpdated(CalviliaSampleInfo sampleInfo, ParticipantBuiltinTopicData sample, SerializedBusNetworkManagerMetadata peerMetaData)
        {
            try
            {
                // _enabled is read without the lock. The Treat methods take the lock themselves.
                if (this._enabled)
                {
                    // Only alive instances with valid data count as present. Everything else goes
                    // to TreatSampleDeleted.
                    if (sampleInfo.InstanceState.IsAlive() && sampleInfo.IsValidData)
                    {
                        this.TreatSampleAlive(sampleInfo, sample, peerMetaData);
                    }
                    else
                    {
                        this.TreatSampleDeleted(sampleInfo);
                    }
                }
            }
            catch (Exception exception)
            {
                // All handling errors are swallowed here after logging, so the DDS callback thread
                // never sees an exception.
                this._loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Error(exception, "{0}.{1}: {2}", _logMessagePrefix, nameof(OnParticipantDataUpdated),
                    "An error occurred while handling state change transmitted by another Bus Network Manager. Contact administrator if this often reoccurs.");

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs("An error occurred while handling state change transmitted by another Bus Network Manager. Contact administrator if this often reoccurs."));
            }
        }

        /// <summary>
        /// Update the local connection status which gets put in to the peers metadata
        /// </summary>
        /// <param name="connectionStatus">The new connection status</param>
        public void UpdateLocalConnectionStatus(ConnectionStatus connectionStatus)
        {
            lock (this._interfaceLock)
            {
                Fence.CheckCallerNotDisposed(this._disposed, nameof(InventoryManager), nameof(UpdateLocalConnectionStatus));
                Fence.CheckCallerInitialized(this._initialized, nameof(UpdateLocalConnectionStatus));

                // The local metadata is changed in place, and the whole object is re-serialized on
                // publish.
                this._localBusMetadata.ConnectionStatus = connectionStatus;

                this.PublishLocalUserData();
            }
        }

        /// <summary>
        /// Handle update from another participant.
        /// We look at the currect known state of the other participant and determine if its a new join, a leave or an update.
        /// </summary>
        /// <param name="sampleInfo">The sample info on which we call back</param>
        /// <param name="sample">The particpant built in topic with the new meta data</param>
        private void TreatSampleAlive(CalviliaSampleInfo sampleInfo, ParticipantBuiltinTopicData sample, SerializedBusNetworkManagerMetadata peerMetadata)
        {
            lock (this._interfaceLock)
            {
                // Get the user data payload of the DDS topic if not already provided
                if (peerMetadata == null)
                {
                    // Metadata is decoded from user data only when the caller did not pass it in.
                    // Empty user data yields a default instance.
                    peerMetadata = this.GetParticipantInfo(sample);
                }

                string managerName = sample.ParticipantName.Name;

                // Only Connected and Disconnected are acted on. Any other status in a peer's
                // metadata leaves the inventory unchanged.
                switch (peerMetadata.ConnectionStatus)
                {
                    case ConnectionStatus.Connected:
                        // Add or Update Bus Network Manager of this participant in the inventory and raise
                        // the BusPresenceChanged event if its the first time we have been seeing him as a BNM or it has changed
                        this.ReceivedConnectedStatus(sampleInfo, peerMetadata, managerName);
                        break;

                    case ConnectionStatus.Disconnected:
                        this.ReceivedDepartedStatus(sampleInfo, ConnectionStatus.Disconnected);
                        break;
                }
            }
        }

        /// <summary>
        /// Handle sample that has been deleted
        /// </summary>
        /// <param name="sampleInfo">The sample info on which we call back</param>
        private void TreatSampleDeleted(CalviliaSampleInfo sampleInfo)
        {
            lock (this._interfaceLock)
            {
                // Disposed maps to Disconnected, meaning an orderly leave. NotAliveNoWriters maps
                // to Lost, meaning the peer vanished without disposing.
                if (sampleInfo.InstanceState == InstanceState.NotAliveDisposed)
                {
                    // updated disposed status
                    this.ReceivedDepartedStatus(sampleInfo, ConnectionStatus.Disconnected);
                }
                else if (sampleInfo.InstanceState == InstanceState.NotAliveNoWriters)
                {
                    // updated lost status
                    this.ReceivedDepartedStatus(sampleInfo, ConnectionStatus.Lost);
                }
                else
                {
                    // unknown instance state
                    string.Format("Unexpected instance state '{0}' status in alive sample: {1}", sampleInfo.InstanceState, sampleInfo.InstanceHandle);
                }
            }
        }

        /// <summary>
        /// Handling participant has become connected
        /// </summary>
        /// <param name="sampleInfo">The sample info on which we call back</param>
        /// <param name="peerMetadata">The particpant built in topic with the new meta data</param>
        /// <param name="managerName">Name of the remote BusNetworkManager</param>
        private void ReceivedConnectedStatus(CalviliaSampleInfo sampleInfo, SerializedBusNetworkManagerMetadata peerMetadata, string managerName)
        {
            var remoteEndpoint = sampleInfo.InstanceHandle;

            var changeFound = false;
            SerializedBusNetworkManagerMetadata previousState = null;
            // The add factory runs only for a handle not yet present. changeFound stays false in
            // that case, which marks the peer as a new join.
            var newBnmMetaData = this._connectedParticipants.AddOrUpdate(
                remoteEndpoint, 
                (theHandle) => 
                { 
                    return new BusNetworkManagerMetadata(sampleInfo.InstanceHandle,
                                                         peerMetadata,
                                                         managerName);
                },
                (theHandle, theFoundState) => 
                {                
                    // The copy must be taken before Update mutates theFoundState in place.
                    // Otherwise the comparison below would always see the new values.
                    previousState = new SerializedBusNetworkManagerMetadata(theFoundState.serializedMetadata);
                    theFoundState.Update(peerMetadata);
                    changeFound = true;
                    return theFoundState;
                }   
            );

            if (changeFound)
            {

                // change agains current state was found
                if (!(previousState.Equals(peerMetadata)))
                {
                    // An event is raised only when the metadata differs. Repeated identical
                    // samples from a peer produce no event.
                    this.BusPresenceChanged?.Invoke(this, new BusPresenceChangedEventArgs(newBnmMetaData));
                }
            
            }
            else
            {
                // This is the entry if the participantInfo Instance is newly discovered.
                this.BusPresenceChanged?.Invoke(this, new BusPresenceChangedEventArgs(newBnmMetaData));
            }
        }

        /// <summary>
        /// Handling participant has become departed
        /// </summary>
        /// <param name="sampleInfo">The sample info on which we call back</param>
        /// <param name="notConnectedStatus">Which not connected status to signal</param>
        private void ReceivedDepartedStatus(CalviliaSampleInfo sampleInfo, ConnectionStatus notConnectedStatus)
        {
            var remoteEndpoint = sampleInfo.InstanceHandle;

            // Removal makes the departure event fire at most once per handle. Departures for
            // handles never seen as Connected raise nothing.
            if (this._connectedParticipants.TryRemove(remoteEndpoint, out var busNetworkManagerMetadata))
            {
                // The status is set after removal so that the event carries Disconnected or Lost
                // instead of the last Connected state.
                busNetworkManagerMetadata.serializedMetadata.ConnectionStatus = notConnectedStatus;
                BusPresenceChanged?.Invoke(this, new BusPresenceChangedEventArgs(busNetworkManagerMetadata));
            }
        }

        /// <summary>
        /// Get the bus network manager metadata carried in the user data of the participant
        /// </summary>
        /// <param name="sample">The sample to convert</param>
        private SerializedBusNetworkManagerMetadata GetParticipantInfo(ParticipantBuiltinTopicData sample)
        {
            lock (this._interfaceLock)
            {
                if (sample?.UserData != null &&
                    (sample.UserData.Value).Any())
                {
                    // The payload must be UTF-8 JSON of SerializedBusNetworkManagerMetadata, the
                    // same encoding that PublishLocalUserData writes.
                    return JsonConvert.DeserializeObject<SerializedBusNetworkManagerMetadata>(Encoding.UTF8.GetString((sample.UserData.Value).ToArray()));
                }
                else
                {
                    return new SerializedBusNetworkManagerMetadata();
                }
            }
        }

        /// <summary>
        /// Treat the already discovered participants, since their initial state might not be fired as we start after some remote BNM's
        /// </summary>
        private void PollParticipantInfo()
        {
            try
            {
                // Every discovered participant is treated as alive with no prior metadata, so each
                // is decoded from its own user data.
                var discoveredDomainParticipantsInstances = this._participant.DiscoveredParticipants;

                if (discoveredDomainParticipantsInstances.Any())
                {
                    var discoveredParticipants = discoveredDomainParticipantsInstances.ToList()
                                                                                      .ToList();

                    foreach (var handle in discoveredParticipants)
                    {
                        var discoveredParticipantHandle = handle;
                        // The handle is copied to a local because the call takes it by ref.
                        var discoveredParticipant = this._participant.GetDiscoveredParticipantData(ref discoveredParticipantHandle);
                        var sampleInfo = new CalviliaSampleInfo()
                        {
                            InstanceHandle = discoveredParticipantHandle,
                            InstanceState = InstanceState.Alive
                        };

                        // The lock is re-entrant on the same thread, so calling this from Enable
                        // under _interfaceLock does not deadlock.
                        this.TreatSampleAlive(sampleInfo, discoveredParticipant, null);
                    }
                }
            }
            catch (Exception exception)
            {
                this._loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Error(exception, "{0}.{1}: {2}", _logMessagePrefix, nameof(OnParticipantDataUpdated), 
                    "An error occurred while polling the remote participant information. Contact administrator if this often reoccurs.");

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs("An error occurred while polling the remote participant information. Contact administrator if this often reoccurs."));
            }
        }

        /// <summary>
        /// Publish the local partition metadata by changing the QOS user data of the participant
        /// </summary>
        private void PublishLocalUserData()
        {
            try
            {
                // The whole local metadata, including authorization properties and partitions, is
                // sent to every peer as UTF-8 JSON.
                var busNetworkManagerMetadataBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(this._localBusMetadata));

                var userData = UserData.Default.With(b => b.AddRange(busNetworkManagerMetadataBytes));

                // The QoS is immutable and replaced wholesale. Storing it back lets each later
                // publish build on the latest QoS, not on the one given at Initialize.
                this._participantQos = this._participantQos.WithUserData(userData);

                // Assigning Qos is what makes DDS propagate the new user data to remote
                // participants.
                this._participant.Qos = this._participantQos;
            }
            catch (Exception exception)
            {
                this._loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Error(exception, "{0}.{1}: {2}", _logMessagePrefix, nameof(OnParticipantDataUpdated), 
                    "An error occurred while publishing the local user data. Contact administrator if this often reoccurs.");

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs("An error occurred while publishing the local user data. Contact administrator if this often reoccurs."));
            }
        }

        /// <summary>
        /// Get the user data bytes count for of the publisher metadata
        /// </summary>
        /// <param name="authorizationProperties">Authorization proeprites</param>
        /// <param name="partitions">Partitions</param>
        /// <returns>  Byte size of the metadata </returns>
        public static int GetUserDataBytesCount(Dictionary<string, string> authorizationProperties, List<string> partitions)
        {
            // This mirrors the object that PublishLocalUserData serializes, so for the same
            // properties and partitions the count differs only by the text of the status value.
            var chatterbox = new SerializedBusNetworkManagerMetadata()
            {
                AuthorizationProperties = authorizationProperties,
                ConnectionStatus = ConnectionStatus.Undefined,
                Partitions = partitions
            };

            // This counts UTF-8 bytes, not characters. A non-ASCII character in a property takes
            // two to four bytes.
            return Encoding.UTF8.GetByteCount(JsonConvert.SerializeObject(chatterbox));
        }

        private void OnBusNetworkErrorDetected(BusNetworkErrorEventArgs e)
        {
            // The delegate is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave it null.
            var handler = this.BusNetworkErrorDetected;

            if (handler != null)
            {
                // Handlers run on the thread pool so they never run under _interfaceLock or on the
                // DDS callback thread. Their exceptions do not reach the caller.
                Task.Run(() =>
                {
                    handler(this, e);
                });
            }
        }
        /// <summary>
        /// Entering a method
        /// </summary>
        /// <param name="callerName">Name of the method we are entering</param>
        [ExcludeFromCodeCoverage]
        [Conditional("DEBUG")]
        private void ConditionalLogCallerEntry([CallerMemberName] string callerName = null)
        {
            // These exist on all debug logging messages inplace, they are here to help you filter by 
            var propertiesInPlace = new List<KeyValuePair<string, string>>()
                {
                this._logBusNetworkManagerNameProperty
                };

            // Add the additionalLoggingProperties
            foreach (var additionalLoggingProperty in Enumerable.Empty<KeyValuePair<string, string>>())
            {
                propertiesInPlace.Add(additionalLoggingProperty);
            }


            // The manager name property is attached so trace entries from several managers can be
            // told apart.
            this._loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(propertiesInPlace, "{0}.{1}", _logMessagePrefix, callerName);
        }

        /// <summary>
        /// Logging in one centeral location to add per-object debug information e.g. object hash code
        /// </summary>
        /// <param name="message">Message to be logged</param>
        /// <param name="callerName">Name of the calling member method</param>
        [ExcludeFromCodeCoverage]
        [Conditional("FOFBDEBUG")]
        private void ConditionalFoFbDebugLogMessage(string message, [CallerMemberName] string callerName = null)
        {
            this._loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message("{0}.{1}: {2}", _logMessagePrefix, callerName, message);
        }
        /// <inheritdoc />
        public void Dispose()
        {
            lock (this._interfaceLock)
            {
                if (this._disposed)
                {
                    return;
                }

                // DeInitialize checks that the object is not disposed, so it has to run before
                // _disposed is set.
                this.DeInitialize();

                // Set under the lock, so a second Dispose returns early and later public calls
                // fail the disposed checks.
                this._disposed = true;
            }
        }
    }
}
