/*
 * Manages one serial (COM) port connection. It reads the port name and baud rate through
 * IConnectionSettingObtainer, opens and closes a SerialPort, and reports the result as a
 * ConnectionResponse to IConnectionHandling together with a KeepAliveChanged event. It only
 * operates in Olympic user mode. It restarts itself when a ComConnectionSettingsChanged event
 * carries its own ComConnectionType. SetConnectionName sets the setting prefix and the
 * ConnectionId, so it belongs before Start. Logger is a settable property used without null
 * checks, so it must be assigned before any method that can log.
 */
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.Event.Connections;
using Prism.Events;
using ServiceContracts.Led;
using ServiceContracts.Publisher;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

namespace MelbeVex.Infrastructure.Common.Connections
{
    public class ComPortHandler : IComPortHandler
    {
        private readonly IConnectionHandling _connectionHandling;

        private readonly ConnectionResponse _connectionResponse;

        private readonly IConnectionSettingObtainer _connectionSettingObtainer;

        private readonly IEventAggregator _eventAggregator;

        private readonly IPermissionManagement _permissionManagement;

        private readonly SerialPort _serialPort;

        private ComConnectionInformation _connectionInformation;

        public ComPortHandler(IConnectionSettingObtainer connectionSettingObtainer, IEventAggregator eventAggregator, IPermissionManagement permissionManagement, IConnectionHandling connectionHandling)
        {
            _connectionSettingObtainer = connectionSettingObtainer;
            _eventAggregator = eventAggregator;
            _permissionManagement = permissionManagement;
            _connectionHandling = connectionHandling;
            // The handler runs on a background thread, so a settings-driven restart can run at the
            // same time as calls from other threads.
            eventAggregator.GetEvent<ComConnectionSettingsChanged>().Subscribe(HandleComConnectionChanged, ThreadOption.BackgroundThread);

            // Timeouts are in milliseconds, so a blocked write or read gives up after half a
            // second.
            _serialPort = new SerialPort
            {
                WriteTimeout = 500,
                ReadTimeout = 500
            };
            // One response object is reused and mutated for every report; ConnectionId stays null
            // until SetConnectionName runs.
            _connectionResponse = new ConnectionResponse
            {
                Type = ConnectionTypeDto.Com,
                InternalIds = new List<string>(),
                Ips = new List<string>(),
                Ports = new List<string>()
            };
        }

        /// <summary>
        /// Only settings-change events carrying this value trigger a restart of this handler.
        /// </summary>
        public ComConnectionType ComConnectionType { get; set; }

        public string ConnectionId => _connectionResponse.ConnectionId;

        public ILoggingWrapper Logger { get; set; }

        public IList<string> GetAvailablePortNames()
        {
            try
            {
                // Enumeration failures are logged and reported as an empty list rather than
                // thrown.
                return SerialPort.GetPortNames().ToList();
            }
            catch (System.Exception exception)
            {
                Logger.Warn(exception, "No COM port found.");
                return new List<string>();
            }
        }

        /// <summary>
        /// Writes only to an open port; a closed port or a failed write is logged and swallowed, so
        /// callers get no signal that nothing was sent.
        /// </summary>
        public void Send(string message)
        {
            var portName = string.Empty;
            try
            {
                portName = _serialPort.PortName;
                if (_serialPort.IsOpen)
                {
                    _serialPort.Write(message);
                }
                else
                {
                    Logger.Warn("COM port: " + portName + " not open.");
                }
            }
            catch (System.Exception ex)
            {
                Logger.Warn(ex, "COM port: " + portName + " not working. Cannot send data.");
            }
        }
         
        public void SetConnectionName(string name)
        {
            _connectionSettingObtainer.SettingName = name;
            // Setting SettingName first makes this read use keys prefixed with the new name.
            _connectionInformation = _connectionSettingObtainer.GetComConnectionSettings();
            if (_connectionInformation.BaudRate <= 0)
            {
                // A stored baud rate of zero or less is replaced with the SerialPort's current
                // value, so a fresh port contributes its framework default of 9600.
                _connectionInformation.BaudRate = GetBaudRate();
            }
            // Saving also replaces an empty port name with the obtainer's default and writes that
            // back into _connectionInformation.
            _connectionSettingObtainer.SaveComConnectionSettings(_connectionInformation);
            _connectionResponse.Name = name;
            _connectionResponse.ConnectionId = name;
            SetResponse();
        }

        public void Start()
        {
            // Outside Olympic mode the port is closed; Stop's report is suppressed by
            // SendConnectionInfo's own mode check.
            if (_permissionManagement.GetUserMode() != UserMode.Olympic)
            {
                Stop();
                return;
            }
            // Settings are re-read on every Start so saved changes take effect on restart.
            _connectionInformation = _connectionSettingObtainer.GetComConnectionSettings();
            SetResponse();
            // With no port name the connection is removed from IConnectionHandling by its id and
            // the port is left untouched.
            if (string.IsNullOrEmpty(_connectionInformation.PortName))
            {
                var connectionResponse = new ConnectionResponse
                {
                    Name = ConnectionId,
                    ConnectionId = ConnectionId
                };
                _connectionHandling.RemoveConnection(connectionResponse);
                Logger.Info("Could not connect to " + ConnectionId + ". No Port Name is Set. Shutting Down.");
                return;
            }
            // A missing baud rate ends Start without opening the port or reporting any state.
            if (_connectionInformation.BaudRate <= 0)
            {
                Logger.Info("Could not connect to " + ConnectionId + ". No Baud Rate is Set. Shutting Down.");
                return;
            }
            try
            {
                _serialPort.PortName = _connectionInformation.PortName;
                _serialPort.BaudRate = _connectionInformation.BaudRate;
            }
            catch (System.Exception exception)
            {
                // A failure here is only logged; Open is still attempted with whatever values the
                // port kept.
                Logger.Error(exception, $"COM port name: {_connectionInformation.PortName} baud rate: {_connectionInformation.BaudRate} not working.");
            }
            try
            {
                _serialPort.Open();
                _connectionResponse.Connected = true;
            }
            catch (System.Exception exception)
            {
                _connectionResponse.Connected = false;
                Logger.Error(exception, "COM port: " + _connectionInformation.PortName + " not working. Cannot open port.");
            }
            finally
            {
                // The finally block reports the state whether Open succeeded or failed.
                SendConnectionInfo();
            }
        }

        /// <summary>
        /// Closes the port if it is open, then always marks the response disconnected and reports
        /// it, even when closing threw.
        /// </summary>
        public void Stop()
        {
            var portName = string.Empty;
            try
            {
                portName = _serialPort.PortName;
                if (_serialPort.IsOpen)
                {
                    _serialPort.Close();
                }
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "COM port: " + portName + " not working. Cannot close.");
            }
            finally
            {
                _connectionResponse.Connected = false;
                SendConnectionInfo();
            }
        }

        /// <summary>
        /// Publishes the liveness of the response it is given, taking Connected as IsAlive.
        /// </summary>
        public void SendKeepAlive(ConnectionResponse connectionResponse)
        {
            _eventAggregator.GetEvent<KeepAliveChanged>().Publish(new KeepAliveStatus
            {
                ConnectionId = connectionResponse.ConnectionId,
                IsAlive = connectionResponse.Connected
            });
        }

        private int GetBaudRate()
        {
            try
            {
                return _serialPort.BaudRate;
            }
            catch (System.Exception exception)
            {
                Logger.Warn(exception, "COM port baud rate not working.");
                // Zero signals failure; Start treats any baud rate of zero or less as unset.
                return 0;
            }
        }

        private void HandleComConnectionChanged(ComConnectionType connection)
        {
            // Events carrying a different ComConnectionType are ignored.
            if (connection != ComConnectionType)
            {
                return;
            }
            Logger.Info(ConnectionId + " Com Connection Changed. Restarting Connection");
            _connectionInformation = _connectionSettingObtainer.GetComConnectionSettings();
            Reconnect();
        }

        private void Reconnect()
        {
            // Stopping first matters because SerialPort.Open throws on a port that is already
            // open.
            Stop();
            Start();
        }

        private void SendConnectionInfo()
        {
            // Outside Olympic mode nothing is added, updated or published.
            if (_permissionManagement.GetUserMode() != UserMode.Olympic)
            {
                return;
            }
            _connectionHandling.AddOrUpdate(_connectionResponse);
            SendKeepAlive(_connectionResponse);
        }

        /// <summary>
        /// Reuses the Ips and Ports lists to carry the port name and baud rate; for example "COM3"
        /// at 9600 becomes Ips ["COM3"] and Ports ["9600"].
        /// </summary>
        private void SetResponse()
        {
            _connectionResponse.Ips = new List<string>
            {
                _connectionInformation.PortName
            };
            _connectionResponse.Ports = new List<string>
            {
                _connectionInformation.BaudRate.ToString()
            };
        }
    }
}
