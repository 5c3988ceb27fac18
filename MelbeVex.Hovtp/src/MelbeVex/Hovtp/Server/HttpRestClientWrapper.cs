/*
 * Forwards ODF messages to REST endpoints by POSTing them through one HttpClient per configured
 * connection. Every five seconds it polls each endpoint's status to report the connection state.
 * ConnectToClient and DisconnectFromClient keep the client list in step with the settings and
 * pause the poll timer while they change it. SendMessageToAllClients queues the extended or plain
 * text for each client. It then chains an async send task behind that client's previous one, so
 * each queue drains in order. Nothing is sent outside main mode, and a segment change or a new
 * live ODF environment discards pending messages.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Event.Connections;
using MelbeVex.Infrastructure.Event.Expert;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Hovtp.Models;
using ServiceContracts.Odf.Models;
using ServiceContracts.Publisher;
using Timer = System.Timers.Timer;

namespace MelbeVex.Hovtp.Server
{
	public class HttpRestClientWrapper : IHttpRestClientWrapper
	{
		/// <summary>
		/// The status poll interval, in milliseconds.
		/// </summary>
		private const int CURRENT_SEND_INTERVAL = 5000;
		private readonly List<HttpRestClientDto> _clients = new List<HttpRestClientDto>();
		/// <summary>
		/// Elapsed runs on a thread-pool thread. The timer stays idle until the first
		/// ConnectToClient starts it.
		/// </summary>
		private readonly Timer _timer;
		private Segment _currentSegment;
		/// <summary>
		/// All clients share this running counter. It only numbers messages for the logs.
		/// </summary>
		private long _iMessage;
		/// <summary>
		/// Starts false, so nothing is queued until a MainBackupChanged event reports main mode.
		/// </summary>
		private bool _isMainMode;
		/// <summary>
		/// OnSegmentChanged sets this flag; the next send clears it after emptying every queue.
		/// </summary>
		private bool _segmentChanged;

		public HttpRestClientWrapper(IEventAggregator eventAggregator)
		{
			_segmentChanged = false;
			_currentSegment = null;

			// Ensure TLS 1.2 is allowed for HTTPS connections
			ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

			eventAggregator.GetEvent<SelectSegmentEvent>().Subscribe(OnSegmentChanged);
			eventAggregator.GetEvent<MainBackupChanged>().Subscribe(OnMainBackupChanged);
			_timer = new Timer(CURRENT_SEND_INTERVAL);
			_timer.Elapsed += HandleTimerLapsed;
		}

		public IConnectionHandling ConnectionHandling { get; set; }
		public ILoggingWrapper Logger { get; set; }
		public IOdfCache OdfCache { get; set; }

		public void ConnectToClient(SettingDto settingDto)
		{
			if (string.IsNullOrEmpty(settingDto.IpAddress) || string.IsNullOrEmpty(settingDto.Port))
			{
				return;
			}

			// The timer is paused while the client list changes so a status poll does not run over
			// a half-updated list. It stays stopped after a disconnect only when no client is left.
			_timer.Stop();
			// Removes any client already held under this Id, so a reconnect replaces it.
			RemoveClient(settingDto.Id);

			// The base address holds only scheme, host and port. The endpoint extension is added
			// to each request as a relative path.
			Uri serverAddress = BuildServerAddress(settingDto);
			var httpCLient = new HttpClient {BaseAddress = serverAddress};
			httpCLient.DefaultRequestHeaders.Accept.Clear();

			var httpOvtpClient = new HttpRestClientDto
			{
				HttpClient = httpCLient,
				Id = settingDto.Id,
				UseExtendedOdf = settingDto.UseExtendedOdf,
				ClockDisabled = settingDto.ClockDisabled,
				EndPointExtension = settingDto.EndPointExtension,
				LastTask = null
			};

			_clients.Add(httpOvtpClient);

			// No Connected flag is set here; the state arrives later through the timer poll.
			var connectionResponse = new ConnectionResponse
			{
				Name = settingDto.ConnectionName,
				ConnectionId = settingDto.Id.ToString(),
				Type = ConnectionTypeDto.Rest,
				Ports = new List<string>(),
				Ips = new List<string>(),
				InternalIds = new List<string>()
			};
			connectionResponse.Ports.Add(settingDto.Port);
			connectionResponse.Ips.Add(settingDto.IpAddress);

			ConnectionHandling.AddOrUpdate(connectionResponse);
			// After any connect the timer runs, even if it was stopped before.
			_timer.Start();

			Logger.Info($"REST: Connect to IP:{settingDto.IpAddress} Port:{settingDto.Port} Path:{settingDto.EndPointExtension}");
		}

		public event Action<ConnectionStateDto> CurrentStateEvent;

		public void DisconnectFromClient(SettingDto settingDto)
		{
			if (string.IsNullOrEmpty(settingDto.IpAddress) || string.IsNullOrEmpty(settingDto.Port))
			{
				return;
			}

			_timer.Stop();
			RemoveClient(settingDto.Id);
			// Polling resumes only while at least one client remains.
			if (_clients.Count > 0)
			{
				_timer.Start();
			}
			Logger.Info($"REST: Disconnect to IP:{settingDto.IpAddress} Port:{settingDto.Port} Path:{settingDto.EndPointExtension}");
		}

		public ConnectionStateDto GetConnectionState(Guid connectionId)
		{
			// The search runs on a copy of the list. Any listed client is reported as Connected
			// whatever its last poll found, and an unknown Id yields Disconnected.
			HttpRestClientDto client = new List<HttpRestClientDto>(_clients).FirstOrDefault(x => x.Id == connectionId);
			if (client == null)
			{
				return new ConnectionStateDto
				{
					ConnectionState = ConnectionState.Disconnected,
					Id = connectionId
				};
			}

			var connectionDto = new ConnectionStateDto
			{
				Id = client.Id,
				ConnectionState = ConnectionState.Connected
			};
			return connectionDto;
		}

		public void SendMessageToAllClients(string messageExtended, string messageNotExtended, bool isClock = false)
		{
			// A backup instance drops messages without queuing them.
			if (!_isMainMode)
			{
				return;
			}

			EnvironmentState currentLiveEnvironment = OdfCache.GetCurrentOdfEnvironment();

			// After a segment change every client's queue is cleared once, before the first new
			// message is enqueued.
			if (_segmentChanged)
			{
				foreach (HttpRestClientDto client in new List<HttpRestClientDto>(_clients))
				{
					ClearSendingQueue(client);
				}
				_segmentChanged = false;
			}

			// Works on a copy of the list. Clock messages skip clients that have ClockDisabled
			// set.
			foreach (HttpRestClientDto httpRestClient in new List<HttpRestClientDto>(_clients).Where(httpRestClient => !isClock || !httpRestClient.ClockDisabled))
			{
				// Messages queued under another environment are discarded before the new one is
				// added.
				if (httpRestClient.LastOdfEnvironment != currentLiveEnvironment)
				{
					ClearSendingQueue(httpRestClient);
					httpRestClient.LastOdfEnvironment = currentLiveEnvironment;
				}

				string message = httpRestClient.UseExtendedOdf ? messageExtended : messageNotExtended;
				_iMessage++;
				httpRestClient.SendingQueue.Enqueue(new SendingQueueItem {Message = message, No = _iMessage});

				if (httpRestClient.LastTask != null)
				{
					// SendMessageTask is async, so ContinueWith yields a task of a task. Unwrap
					// makes LastTask finish only when the drain itself finishes, so the next link
					// waits for it.
					httpRestClient.LastTask = httpRestClient.LastTask.ContinueWith(e => SendMessageTask(httpRestClient)).Unwrap();
				}
				else
				{
					// Task.Run with an async delegate returns the inner task directly.
					httpRestClient.LastTask = Task.Run(() => SendMessageTask(httpRestClient));
				}
			}
		}

		private static Uri BuildServerAddress(SettingDto settingDto) => new Uri((settingDto.UseSecureConnectionHttps ? "https://" : "http://") + settingDto.IpAddress + ":" + settingDto.Port);

		private static void ClearSendingQueue(HttpClientDto httpClient)
		{
			while (!httpClient.SendingQueue.IsEmpty)
			{
				httpClient.SendingQueue.TryDequeue(out _);
			}
		}

		/// <summary>
		/// Every poll calls this for every client, even when the state has not changed.
		/// </summary>
		private void ClientOnStatusChanged(Guid clientId, ConnectionState state)
		{
			var connectionDto = new ConnectionStateDto
			{
				Id = clientId,
				ConnectionState = state
			};
			CurrentStateEvent?.Invoke(connectionDto);
			ConnectionHandling.UpdateConnectionState(clientId.ToString(), connectionDto.ConnectionState == ConnectionState.Connected);
		}

		private async Task<bool> GetStatusTask(HttpRestClientDto httpRestClient)
		{
			try
			{
				HttpResponseMessage response = await httpRestClient.HttpClient.GetAsync(httpRestClient.EndPointExtension + "/status");

				// A 202 is logged here but still counts as up. Any status other than 200 or 202
				// counts as down.
				if (response.StatusCode != HttpStatusCode.OK)
				{
					Logger.Error($"REST={httpRestClient.HttpClient.BaseAddress}: REST: Status " + response.StatusCode);
				}

				return response.StatusCode == HttpStatusCode.Accepted || response.StatusCode == HttpStatusCode.OK;
			}
			catch (HttpRequestException ex)
			{
				Logger.Error(ex, $"REST Http Request {httpRestClient.HttpClient.BaseAddress}: {ex.Message} {ex.InnerException?.Message}");
			}
			catch (Exception ex)
			{
				Logger.Error(ex, $"REST {httpRestClient.HttpClient.BaseAddress}: {ex.Message} {ex.InnerException?.Message}");
			}

			return false;
		}

		/// <summary>
		/// Polls the clients of a snapshot one after another. The finally block makes sure each
		/// client gets a report, and a poll that threw reports Disconnected.
		/// </summary>
		private async void HandleTimerLapsed(object sender, ElapsedEventArgs e)
		{
			var clients = new List<HttpRestClientDto>(_clients);
			foreach (HttpRestClientDto httpClient in clients)
			{
				var status = false;
				try
				{
					status = await GetStatusTask(httpClient);
				}
				catch (Exception ex)
				{
					Logger.Error(ex, $"REST {httpClient.EndPointExtension}: {ex.Message} {ex.InnerException?.Message}");
				}
				finally
				{
					ClientOnStatusChanged(httpClient.Id, status ? ConnectionState.Connected : ConnectionState.Disconnected);
				}
			}
		}

		private void OnMainBackupChanged(bool isMainMode)
		{
			_isMainMode = isMainMode;
		}

		private void OnSegmentChanged(Segment segment)
		{
			if (Equals(_currentSegment, segment))
			{
				return;
			}

			_currentSegment = segment;
			_segmentChanged = true;
		}

		private void RemoveClient(Guid id)
		{
			HttpRestClientDto client = _clients.FirstOrDefault(x => x.Id == id);
			if (client == null)
			{
				return;
			}

			// The HttpClient reference is cleared, so a send task that starts later finds null and
			// returns. The logs use ?. because the reference can be cleared mid-send.
			client.Dispose();
			client.HttpClient = null;
			_clients.Remove(client);

			string connectionName = client.Id.ToString();
			var connectionResponse = new ConnectionResponse
			{
				Name = connectionName,
				ConnectionId = connectionName
			};
			ConnectionHandling.RemoveConnection(connectionResponse);
			// Raises a final Disconnected state for the removed client.
			ClientOnStatusChanged(client.Id, ConnectionState.Disconnected);
		}

		private async Task SendMessageTask(HttpRestClientDto httpRestClient)
		{
			long lastNo = 0;
			EnvironmentState currentLiveEnvironment = OdfCache.GetCurrentOdfEnvironment();
			HttpClient httpClient = httpRestClient.HttpClient;

			try
			{
				if (httpRestClient.LastOdfEnvironment != currentLiveEnvironment)
				{
					ClearSendingQueue(httpRestClient);
					httpRestClient.LastOdfEnvironment = currentLiveEnvironment;
				}

				// A removed client returns here without sending, and its queue is not emptied.
				if (httpClient == null)
				{
					return;
				}

				while (!httpRestClient.SendingQueue.IsEmpty)
				{
					if (!httpRestClient.SendingQueue.TryDequeue(out SendingQueueItem sendingQueueItem))
					{
						throw new ArgumentException("Could not dequeue message");
					}

					string odfMessage = sendingQueueItem.Message;

					var retrySame = false;
					var tryNo = 0;
					// The body always runs once. tryNo counts every attempt, so a request failure
					// leads to at most 11 attempts, after which the message is dropped.
					while (tryNo == 0 || (retrySame && tryNo <= 10))
					{
						tryNo++;
						retrySame = false;
						try
						{
							// StringContent without an encoding or media type sends the text as
							// UTF-8 with text/plain.
							var content = new StringContent(odfMessage);
							// Each POST goes to the endpoint extension relative to the base
							// address, over HTTP 1.1.
							var request = new HttpRequestMessage(HttpMethod.Post, httpRestClient.EndPointExtension)
							{
								Version = HttpVersion.Version11,
								Content = content
							};
							lastNo = sendingQueueItem.No;
							HttpResponseMessage response = await httpClient.SendAsync(request);

							// The status code is not checked, so any response ends the attempts.
							// The first 50 characters of the body are logged.
							string result = response.Content.ReadAsStringAsync().Result;
							Logger.OutputMessage($"NO={sendingQueueItem.No} REST={httpRestClient.HttpClient?.BaseAddress}: REST: Message sent: {result.Substring(0, Math.Min(result.Length, 50))} ");
						}
						catch (HttpRequestException ex)
						{
							// Waits 3 seconds on the current thread before the same message is
							// sent again.
							retrySame = true;
							Logger.Error(ex, $"No={sendingQueueItem.No} REST {httpRestClient.HttpClient?.BaseAddress}: {ex.Message}");
							Thread.Sleep(3000);
						}
					}
				}
			}
			catch (Exception e)
			{
				// Any other failure ends this drain, and unsent messages stay queued for the next
				// task.
				Logger.Error(e, $"No={lastNo} REST{httpRestClient.HttpClient?.BaseAddress}: {e.Message}");
			}
		}
	}
}
