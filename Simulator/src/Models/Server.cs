/*
 * Runs a single-client TCP server on the port from the application settings and reports connection
 * state as text through the Connected event. Start raises the disconnected message and launches a
 * background thread that starts the listener and then loops. With no client, the loop blocks in
 * AcceptTcpClient and announces the connection; with a client, it blocks in Receive and drops the
 * client when the read returns zero bytes or throws. Send writes an ASCII line to the current
 * client. _client is shared between that loop and Send, and DisposeClient clears it so the loop
 * goes back to accepting.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AppSettings = Simulator.Properties.Settings;

namespace Simulator.Models
{
    public class Server : IDisposable
    {
        private const string ConnectedMessage = "Client Connected";
        private const string DisconnectedMessage = "Client Disconnected";
        private TcpClient _client;
        private bool _running;
        private TcpListener _tcpListener;

        #region Constructor & Destructor

        public Server()
        {
            _tcpListener = new TcpListener(IPAddress.Any, AppSettings.Default.ServerPort);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Delegate and Event

        public delegate void ConnectionStateHandler(string message);

        public event ConnectionStateHandler Connected;

        #endregion

        #region Function

        public void OnConnectionStateChange(string message)
        {
            Connected?.Invoke(message);
        }

        /// <summary>
        /// Returns false only when there is no connected client. Each message gets
        /// Environment.NewLine appended, so "OK" goes out as "OK\r\n" on Windows.
        /// </summary>
        public bool Send(string message)
        {
            if (_client == null || !_client.Connected)
            {
                return false;
            }

            try
            {
                NetworkStream stream = _client.GetStream();
                byte[] buffer = new ASCIIEncoding().GetBytes(message + Environment.NewLine);
                stream.Write(buffer, 0, buffer.Length);
                stream.Flush();
            }
            catch (Exception)
            {
                DisposeClient();
                return true;
            }

            return true;
        }

        public void Start()
        {
            OnConnectionStateChange(DisconnectedMessage);
            Thread thread = new Thread(ListeningForClients)
            {
                IsBackground = true
            };
            thread.Start();
        }

        public void Stop()
        {
            // The loop checks this flag only between iterations, so it ends after its current
            // blocking call returns; closing the client makes a pending Receive throw.
            _running = false;
            DisposeClient();
        }

        private void Dispose(bool disposing)
        {
            if (!disposing) return;

            DisposeClient();
            _tcpListener?.Stop();
            _tcpListener = null;
        }

        private void DisposeClient()
        {
            _client?.Close();
            _client = null;
            // Every drop, including those from Stop and Dispose, notifies subscribers with the
            // disconnected text.
            OnConnectionStateChange(DisconnectedMessage);
        }

        private void ListeningForClients()
        {
            try
            {
                _tcpListener.Start();
            }
            catch (SocketException)
            {
                // The listener fails to start when the port cannot be bound, and the thread then
                // returns without entering the loop.
                OnConnectionStateChange(
                    " Port " + AppSettings.Default.ServerPort + " in use!");
                return;
            }

            _running = true;
            while (_running)
            {
                TcpClient client = _client;
                if (client != null)
                {
                    try
                    {
                        // Receive is used only to detect that the peer has closed; the bytes it
                        // reads are discarded.
                        byte[] bytes = new byte[client.ReceiveBufferSize];
                        int readByte = client.Client.Receive(bytes);
                        if (readByte <= 0)
                        {
                            DisposeClient();
                        }
                    }
                    catch (Exception)
                    {
                        // Also covers the client being closed by a failed Send on another thread.
                        DisposeClient();
                    }
                }
                else
                {
                    _client = _tcpListener.AcceptTcpClient();
                    OnConnectionStateChange(ConnectedMessage);
                }
            }
        }

        #endregion
    }
}
