/*
 * Forwards ODF XML messages to HTTP OVTP servers and reports each connection's state to
 * ConnectionHandling and CurrentStateEvent. Each configured connection gets its own
 * HttpOvtpClient. ConnectToClient and DisconnectFromClient keep the client list in step with the
 * settings, and a client with the same Id is replaced. SendMessageToAllClients queues the extended
 * or plain text for each client. It then chains a send task behind that client's previous one, so
 * each queue drains in order. Nothing is sent outside main mode, and a segment change or a new
 * live ODF environment discards pending messages.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Event.Connections;
using MelbeVex.Infrastructure.Event.Expert;
using Prism.Events;
using ServiceContracts.Hovtp.Models;
using ServiceContracts.Odf.Models;
using ServiceContracts.Publisher;
using DradeZa.HttpOvtp;

namespace MelbeVex.Hovtp.Server
{
	public class HttpOvtpClientWrapper : IHttpOvtpClientWrapper
	{
		/// <summary>
		/// Holds one entry per settings Id. Each entry owns its HttpOvtpClient, its sending queue,
		/// the last task in its send chain and its serial number.
		/// </summary>
		private readonly List<HttpOvtpClientDto> _clients = new List<HttpOvtpClientDto>();
		private Segment _currentSegment;
		/// <summary>
		/// All clients share this running counter, so each queued copy gets its own number. One
		/// message sent to two clients gets n+1 and n+2. The number only appears in logs.
		/// </summary>
		private long _iMessage;
		/// <summary>
		/// Starts false, so nothing is queued until a MainBackupChanged event reports main mode.
		/// </summary>
		private bool _isMainMode;
		/// <summary>
		/// OnSegmentChanged sets this flag. The next SendMessageToAllClients clears it after
		/// emptying every queue.
		/// </summary>
		private bool _segmentChanged;

		public HttpOvtpClientWrapper(IEventAggregator eventAggregator)
		{
			_segmentChanged = false;
			_currentSegment = null;

			// Ensure TLS 1.2 is allowed for HTTPS connections
			ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

			// The handlers only set flags, which are read the next time a message is sent.
			eventAggregator.GetEvent<SelectSegmentEvent>().Subscribe(OnSegmentChanged);
			eventAggregator.GetEvent<MainBackupChanged>().Subscribe(OnMainBackupChanged);
		}

		public IConnectionHandling ConnectionHandling { get; set; }
		public ILoggingWrapper Logger { get; set; }
		public IMapper Mapper { get; set; }
		public IOdfCache OdfCache { get; set; }

		public void ConnectToClient(SettingDto settingDto)
		{
			// Settings without an address or port are ignored, so no client is started or
			// registered.
			if (string.IsNullOrEmpty(settingDto.IpAddress) || string.IsNullOrEmpty(settingDto.Port))
			{
				return;
			}

			// Removes any client already held under this Id, so a reconnect replaces it rather
			// than adding a second one.
			RemoveClient(settingDto.Id);

			// The environment set here is only a starting value, because every send overwrites it
			// from the live ODF environment.
			var httpOvtpClient = new HttpOvtpClient(BuildServerAddress(settingDto), "ODF")
			{
				ContentType = "text/xml",
				Environment = HttpOvtpEnvironment.Test,
				Origin = "OVR-FSK",
				Venue = "FSK",
				Discipline = "FSK",
				IsAutoKeepAliveIntervalEnabled = false,
				KeepAliveInterval = TimeSpan.FromSeconds(5)
			};
			// The handler looks the sender up in _clients, so status events from removed clients
			// are dropped.
			httpOvtpClient.StatusChanged += ClientOnStatusChanged;
			httpOvtpClient.Start();

			_clients.Add(new HttpOvtpClientDto
			{
				HttpOvtpClient = httpOvtpClient,
				Id = settingDto.Id,
				UseExtendedOdf = settingDto.UseExtendedOdf,
				ClockDisabled = settingDto.ClockDisabled,
				LastTask = null
			});

			// Connected reflects the status right after Start. Later changes reach
			// ConnectionHandling through ClientOnStatusChanged.
			var connectionResponse = new ConnectionResponse
			{
				Name = settingDto.ConnectionName,
				ConnectionId = settingDto.Id.ToString(),
				Connected = httpOvtpClient.Status == HttpOvtpClientStatus.Online,
				Type = ConnectionTypeDto.Hovtp,
				Ports = new List<string>(),
				Ips = new List<string>(),
				InternalIds = new List<string>()
			};
			connectionResponse.Ports.Add(settingDto.Port);
			connectionResponse.Ips.Add(settingDto.IpAddress);

			ConnectionHandling.AddOrUpdate(connectionResponse);
			Logger.Info($"HOVTP: Connect to IP:{settingDto.IpAddress} Port:{settingDto.Port} Path:{settingDto.EndPointExtension}");
		}

		public event Action<ConnectionStateDto> CurrentStateEvent;

		public void DisconnectFromClient(SettingDto settingDto)
		{
			if (string.IsNullOrEmpty(settingDto.IpAddress) || string.IsNullOrEmpty(settingDto.Port))
			{
				return;
			}

			// Only the Id finds the client; the address fields gate the call and feed the log.
			RemoveClient(settingDto.Id);
			Logger.Info($"HOVTP: Disconnect to IP:{settingDto.IpAddress} Port:{settingDto.Port} Path:{settingDto.EndPointExtension}");
		}

		public ConnectionStateDto GetConnectionState(Guid connectionId)
		{
			HttpOvtpClientDto client = _clients.FirstOrDefault(x => x.Id == connectionId);
			// An unknown Id yields a Disconnected state rather than null.
			if (client == null)
			{
				return new ConnectionStateDto
				{
					ConnectionState = ConnectionState.Disconnected,
					Id = connectionId
				};
			}

			// The AutoMapper configuration translates the library status into ConnectionState.
			HttpOvtpClientStatus state = client.HttpOvtpClient.Status;
			var connectionDto = new ConnectionStateDto
			{
				Id = client.Id,
				ConnectionState = Mapper.Map<ConnectionState>(state)
			};
			return connectionDto;
		}

		public void SendMessageToAllClients(string messageExtended, string messageNotExtended, Dictionary<string, string> additionalHeaders, bool isClock = false)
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
				// The loop runs over a copy of the list.
				foreach (HttpOvtpClientDto client in _clients.ToArray())
				{
					ClearSendingQueue(client);
				}
				_segmentChanged = false;
			}

			foreach (HttpOvtpClientDto httpOvtpClient in _clients)
			{
				if (isClock && httpOvtpClient.ClockDisabled)
				{
					continue;
				}

				// Messages queued under another environment are discarded before the new one is
				// added, so one queue never mixes environments.
				if (httpOvtpClient.LastOdfEnvironment != currentLiveEnvironment)
				{
					ClearSendingQueue(httpOvtpClient);
					httpOvtpClient.LastOdfEnvironment = currentLiveEnvironment;
				}

				string message = httpOvtpClient.UseExtendedOdf ? messageExtended : messageNotExtended;
				_iMessage++;

				httpOvtpClient.SendingQueue.Enqueue(new SendingQueueItem {Message = message, No = _iMessage});

				// Each send task drains the whole queue, so a continuation started after an
				// earlier task has emptied it finds nothing to send. The chain keeps at most one
				// drain running per client.
				if (httpOvtpClient.LastTask != null)
				{
					httpOvtpClient.LastTask = httpOvtpClient.LastTask.ContinueWith(_ => SendMessageToClientTask(httpOvtpClient, additionalHeaders));
				}
				else
				{
					// The first message for this client starts the chain.
					httpOvtpClient.LastTask = new Task(() => { SendMessageToClientTask(httpOvtpClient, additionalHeaders); });
					httpOvtpClient.LastTask.Start();
				}
			}
		}

		private static Uri BuildServerAddress(SettingDto settingDto)
		{
			string protocol = settingDto.UseSecureConnectionHttps ? "https://" : "http://";
			return new Uri(protocol + settingDto.IpAddress + ":" + settingDto.Port + "/" + settingDto.EndPointExtension);
		}

		/// <summary>
		/// Dequeues until the queue reports empty and discards every message. Both client DTO kinds
		/// derive from the parameter type.
		/// </summary>
		private static void ClearSendingQueue(HttpClientDto httpOvtpClient)
		{
			while (!httpOvtpClient.SendingQueue.IsEmpty)
			{
				httpOvtpClient.SendingQueue.TryDequeue(out _);
			}
		}

		private void ClientOnStatusChanged(object sender, StatusChangedEventArgs statusChangedEventArgs)
		{
			var httpOvtpClient = sender as HttpOvtpClient;
			if (httpOvtpClient == null)
			{
				return;
			}

			HttpOvtpClientDto client = _clients.FirstOrDefault(x => x.HttpOvtpClient.Equals(httpOvtpClient));
			if (client == null)
			{
				return;
			}

			var connectionDto = new ConnectionStateDto
			{
				Id = client.Id,
				ConnectionState = Mapper.Map<ConnectionState>(statusChangedEventArgs.NewStatus)
			};
			CurrentStateEvent?.Invoke(connectionDto);
			// ConnectionHandling only gets a flag, so any state other than Connected counts as not
			// connected.
			ConnectionHandling.UpdateConnectionState(client.Id.ToString(), connectionDto.ConnectionState == ConnectionState.Connected);
		}

		private void OnMainBackupChanged(bool isMainMode)
		{
			_isMainMode = isMainMode;
		}

		private void OnSegmentChanged(Segment segment)
		{
			// Selecting the current segment again leaves the queues alone. Equals also handles a
			// null on either side.
			if (Equals(_currentSegment, segment))
			{
				return;
			}

			_currentSegment = segment;
			_segmentChanged = true;
		}

		private void RemoveClient(Guid id)
		{
			HttpOvtpClientDto client = _clients.FirstOrDefault(x => x.Id == id);
			if (client == null)
			{
				return;
			}

			// The library client is stopped before the DTO is removed and disposed. The
			// ConnectionHandling entry is then removed using the Id as both name and connection
			// id.
			client.HttpOvtpClient.Stop();
			_clients.Remove(client);
			client.Dispose();

			string connectionId = client.Id.ToString();
			var connectionResponse = new ConnectionResponse
			{
				Name = connectionId,
				ConnectionId = connectionId
			};
			ConnectionHandling.RemoveConnection(connectionResponse);
		}

		/// <summary>
		/// Runs synchronously and returns a completed task, so the chained task ends only after the
		/// queue is drained or the drain is abandoned.
		/// </summary>
		private Task SendMessageToClientTask(HttpOvtpClientDto httpOvtpClient, Dictionary<string, string> additionalHeaders)
		{
			// Holds the number of the message in flight for the outer error log.
			long lastNo = 0;
			EnvironmentState currentLiveEnvironment = OdfCache.GetCurrentOdfEnvironment();

			HttpOvtpClient httpClient = httpOvtpClient.HttpOvtpClient;

			try
			{
				// Checked again here because the task may start well after the message was queued.
				if (httpOvtpClient.LastOdfEnvironment != currentLiveEnvironment)
				{
					ClearSendingQueue(httpOvtpClient);
					httpOvtpClient.LastOdfEnvironment = currentLiveEnvironment;
				}

				// While offline, the queue is left intact for a later drain. The serial number is
				// reset so the next online session starts at 1.
				if (httpClient.Status != HttpOvtpClientStatus.Online)
				{
					httpOvtpClient.NextSerialNumber = 1;
					return Task.CompletedTask;
				}

				while (!httpOvtpClient.SendingQueue.IsEmpty)
				{
					if (!httpOvtpClient.SendingQueue.TryDequeue(out SendingQueueItem sendingQueueItem))
					{
						// This exception ends the drain through the outer catch. Any messages
						// still queued stay for the next task.
						throw new ArgumentException("Could not dequeue message");
					}

					string message = sendingQueueItem.Message;

					// The UTF-8 bytes sit in a stream that each retry rewinds to resend the same
					// body.
					using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(message)))
					{
						// Environment P maps to Production; every other value maps to Test.
						httpClient.Environment = currentLiveEnvironment == EnvironmentState.P ? HttpOvtpEnvironment.Production : HttpOvtpEnvironment.Test;
						// Pushes the stored number into the client, so numbering continues from
						// the last successful send. A stored 0 leaves the client's own counter as
						// it is.
						if (httpOvtpClient.NextSerialNumber != 0)
						{
							httpClient.SetNextSerialNumber(httpOvtpClient.NextSerialNumber);
						}

						var retrySame = false;
						var tryOutOfSync = false;

						var tryNo = 0;
						// The body always runs once. tryNo counts every attempt, including
						// out-of-sync retries. After a request failure the loop goes on only while
						// tryNo is at most 10, so a failing message gets at most 11 attempts and
						// is then dropped.
						while (tryNo == 0 || tryOutOfSync || (retrySame && tryNo <= 10))
						{
							tryNo++;
							tryOutOfSync = false;
							retrySame = false;
							try
							{
								lastNo = sendingQueueItem.No;
								httpClient.TransferData(stream, additionalHeaders);
								// Copying the number back lets the next message and the next task
								// resume from it.
								httpOvtpClient.NextSerialNumber = httpClient.NextSerialNumber;
								Logger.OutputMessage($"Serial:{httpClient.NextSerialNumber}");
								Logger.OutputMessage($"NO={sendingQueueItem.No} HOVTP={httpOvtpClient.HttpOvtpClient.ServerUri}: HOVTP: Message sent: {message.Substring(0, Math.Min(message.Length, 50))} ");
							}
							catch (OutOfSynchroException ex)
							{
								Logger.Error(ex, $"No={sendingQueueItem.No} HOVTP{httpOvtpClient.HttpOvtpClient.ServerUri}: {ex.Message}");
								// The serial number is reset to 1 and the message is resent from
								// the start. If the number is already 1, the message is logged and
								// dropped without another try.
								if (httpOvtpClient.NextSerialNumber > 1)
								{
									tryOutOfSync = true;
									httpOvtpClient.NextSerialNumber = 1;
									httpClient.SetNextSerialNumber(httpOvtpClient.NextSerialNumber);
									stream.Position = 0;
								}
							}
							catch (HttpRequestException ex)
							{
								Logger.Error(ex, $"No={sendingQueueItem.No} HOVTP {httpOvtpClient.HttpOvtpClient.ServerUri}: {ex.Message}");
								retrySame = true;
								stream.Position = 0;
								// Blocks the thread running the drain for 3 seconds before the
								// same body is sent again.
								Thread.Sleep(3000);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				// Any other failure ends this drain and resets the serial number to 1. Unsent
				// messages stay queued.
				httpOvtpClient.NextSerialNumber = 1;
				Logger.Error(e, $"No={lastNo} HOVTP{httpOvtpClient.HttpOvtpClient.ServerUri}: {e.Message}");
			}

			return Task.CompletedTask;
		}
	}
}
