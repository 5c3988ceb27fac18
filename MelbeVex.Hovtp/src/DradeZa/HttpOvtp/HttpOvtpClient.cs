using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;

namespace DradeZa.HttpOvtp
{
    /// <summary>
    /// Sends data messages to one HOVTP server as HTTP POSTs. Each message carries the protocol
    /// headers (serial number, environment, origin, venue, discipline, data format); the serial
    /// number goes up by one with every accepted message. A keep-alive is a POST without body and
    /// without serial. The status is Offline before Start, Wait until the server first answers,
    /// Online while it accepts, and Lost after a failed request.
    /// </summary>
    public class HttpOvtpClient : IDisposable
    {
        public const string SerialHeader = "Serial";
        public const string EnvironmentHeader = "Environment";
        public const string OriginHeader = "Origin";
        public const string VenueHeader = "Venue";
        public const string DisciplineHeader = "Discipline";
        public const string DataFormatHeader = "DataFormat";
        public const string KeepAliveHeader = "KeepAlive";

        private readonly HttpClient _httpClient;
        private readonly object _lock = new object();
        private Timer _keepAliveTimer;
        private HttpOvtpClientStatus _status;

        public HttpOvtpClient(Uri serverUri, string dataFormat)
        {
            ServerUri = serverUri;
            DataFormat = dataFormat;
            NextSerialNumber = 1;
            _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        }

        public event EventHandler<StatusChangedEventArgs> StatusChanged;

        public string ContentType { get; set; }

        public string DataFormat { get; }

        public string Discipline { get; set; }

        public HttpOvtpEnvironment Environment { get; set; }

        public bool IsAutoKeepAliveIntervalEnabled { get; set; }

        public TimeSpan KeepAliveInterval { get; set; }

        public long NextSerialNumber { get; private set; }

        public string Origin { get; set; }

        public Uri ServerUri { get; }

        public HttpOvtpClientStatus Status
        {
            get => _status;
            private set
            {
                var oldStatus = _status;
                if (oldStatus == value)
                {
                    return;
                }

                _status = value;
                StatusChanged?.Invoke(this, new StatusChangedEventArgs(oldStatus, value));
            }
        }

        public string Venue { get; set; }

        public void SetNextSerialNumber(long serialNumber)
        {
            NextSerialNumber = serialNumber;
        }

        /// <summary>
        /// Goes to Wait and sends a first keep-alive; with the automatic interval enabled, one is
        /// sent every KeepAliveInterval after that.
        /// </summary>
        public void Start()
        {
            Status = HttpOvtpClientStatus.Wait;
            SendKeepAlive();
            if (IsAutoKeepAliveIntervalEnabled && KeepAliveInterval > TimeSpan.Zero)
            {
                _keepAliveTimer = new Timer(_ => SendKeepAlive(), null, KeepAliveInterval, KeepAliveInterval);
            }
        }

        public void Stop()
        {
            _keepAliveTimer?.Dispose();
            _keepAliveTimer = null;
            Status = HttpOvtpClientStatus.Offline;
        }

        /// <summary>
        /// Posts the stream's content with the next serial number. A 450 answer throws
        /// OutOfSynchroException, a failed request or another error status throws
        /// HttpRequestException; the serial number only moves on when the server accepted.
        /// </summary>
        public void TransferData(Stream data, IDictionary<string, string> additionalHeaders)
        {
            lock (_lock)
            {
                var content = new StreamContent(data);
                if (!string.IsNullOrEmpty(ContentType))
                {
                    content.Headers.ContentType = new MediaTypeHeaderValue(ContentType);
                }

                var request = CreateRequest(content);
                request.Headers.Add(SerialHeader, NextSerialNumber.ToString());
                if (additionalHeaders != null)
                {
                    foreach (var header in additionalHeaders)
                    {
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }

                var response = Send(request);
                if ((int)response.StatusCode == (int)HttpOvtpStatusCode.OutOfSynchro)
                {
                    throw new OutOfSynchroException($"{ServerUri} expects another serial number than {NextSerialNumber}.");
                }

                if (!response.IsSuccessStatusCode)
                {
                    Status = HttpOvtpClientStatus.Lost;
                    throw new HttpRequestException($"{ServerUri} answered {(int)response.StatusCode}.", null, response.StatusCode);
                }

                NextSerialNumber++;
                Status = HttpOvtpClientStatus.Online;
            }
        }

        public void Dispose()
        {
            _keepAliveTimer?.Dispose();
            _httpClient.Dispose();
        }

        private HttpRequestMessage CreateRequest(HttpContent content)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, ServerUri) { Content = content, Version = HttpVersion.Version11 };
            request.Headers.Add(EnvironmentHeader, Environment.ToString());
            request.Headers.Add(OriginHeader, Origin ?? string.Empty);
            request.Headers.Add(VenueHeader, Venue ?? string.Empty);
            request.Headers.Add(DisciplineHeader, Discipline ?? string.Empty);
            request.Headers.Add(DataFormatHeader, DataFormat ?? string.Empty);
            return request;
        }

        private HttpResponseMessage Send(HttpRequestMessage request)
        {
            try
            {
                return _httpClient.Send(request);
            }
            catch (Exception exception) when (exception is HttpRequestException || exception is System.Threading.Tasks.TaskCanceledException)
            {
                Status = HttpOvtpClientStatus.Lost;
                throw exception as HttpRequestException ?? new HttpRequestException(exception.Message, exception);
            }
        }

        private void SendKeepAlive()
        {
            try
            {
                lock (_lock)
                {
                    var request = CreateRequest(new ByteArrayContent(Array.Empty<byte>()));
                    request.Headers.Add(KeepAliveHeader, "true");
                    var response = Send(request);
                    Status = response.IsSuccessStatusCode ? HttpOvtpClientStatus.Online : HttpOvtpClientStatus.Lost;
                }
            }
            catch (HttpRequestException)
            {
                // Send has already set the status to Lost.
            }
        }
    }
}
