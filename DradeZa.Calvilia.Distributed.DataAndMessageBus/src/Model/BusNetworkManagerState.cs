/*
 * Holds the state of one bus network manager (its name, connection status and JSON metadata text)
 * and records in Modified whether any of it has changed. The name, connection status and metadata
 * setters set Modified only when the new value differs, and nothing here resets it to false. The
 * metadata text is turned into an object on first read and cached until different text is
 * assigned.
 */
using DradeZa.Calvilia.Base.Logging.Interface;
using Newtonsoft.Json;
using Renlarex.Dds.Core;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal class BusNetworkManagerState
    {
        private readonly ILoggingManager _loggingManager;

        private string _serializedMetaData;
        private string _busNetworkManagerName;
        private ConnectionStatus _connectionStatus;
        private SerializedBusNetworkManagerMetadata _metadata;

        /// <summary>
        /// Starts true and is only ever set true here, so clearing it after the change has been
        /// handled is left to the caller.
        /// </summary>
        public bool Modified { get; set; }

        public string BusNetworkManagerName
        {
            get
            {
                return _busNetworkManagerName;
            }
            set
            {
                if (_busNetworkManagerName != value)
                    Modified = true;

                _busNetworkManagerName = value;
            }
        }

        public string SerializedMetaData
        {
            private get
            {
                return _serializedMetaData;
            }
            set
            {
                // Assigning an equal string keeps the cached metadata and leaves Modified
                // untouched.
                if (_serializedMetaData != value)
                {
                    // clear cached deserialized object
                    _metadata = null;

                    Modified = true;
                }

                _serializedMetaData = value;
            }
        }

        /// <summary>
        /// Set once in the constructor, since it has no setter.
        /// </summary>
        public InstanceHandle InstanceHandle { get; }

        public SerializedBusNetworkManagerMetadata Metadata
        {
            get
            {
                // Metadata is deserialized lazily and cached. Blank text yields an empty metadata
                // object.
                if (_metadata == null)
                {
                    try
                    {
                        // Null, empty or whitespace text yields a new empty metadata object
                        // instead of going to the deserializer.
                        _metadata = !string.IsNullOrWhiteSpace(this.SerializedMetaData) ?
                            JsonConvert.DeserializeObject<SerializedBusNetworkManagerMetadata>(this.SerializedMetaData) :
                            new SerializedBusNetworkManagerMetadata();
                    }
                    // invalid meta data put into sensings -> can be ignored; consumers can try later...
                    catch (JsonException e)
                    {
                        // On failure _metadata stays null, so this read returns null and every
                        // later read retries the same text and logs the error again until
                        // different text is assigned.
                        var msg = "Bus Network Manager {0}: Deserialization of Meta data failed. See inner exception. Check meta data string {1}";
                        // Null text is logged as a fixed placeholder because the message has no
                        // value to show.
                        _loggingManager.CalviliaFrameworkLoggingApplicationHandler.Error(e, msg, _busNetworkManagerName, this.SerializedMetaData ?? "null meta data");
                    }
                }

                return _metadata;
            }
            private set
            {
                _metadata = value;
            }
        }

        public ConnectionStatus ConnectionStatus
        {
            get
            {
                return _connectionStatus;
            }
            set
            {
                if (_connectionStatus != value)
                    Modified = true;

                _connectionStatus = value;
            }
        }

        /// <summary>
        /// Modified starts true, so a newly created state counts as changed before any property is
        /// set.
        /// </summary>
        public BusNetworkManagerState(ILoggingManager loggingManager, InstanceHandle instance)
        {
            _loggingManager = loggingManager;
            InstanceHandle = instance;
            Modified = true;
        }
    }
}
