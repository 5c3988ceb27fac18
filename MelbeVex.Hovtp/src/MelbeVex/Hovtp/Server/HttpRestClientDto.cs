using System;
using System.Net.Http;

namespace MelbeVex.Hovtp.Server
{
	/// <summary>
	/// Sending state of one plain REST receiver: its HttpClient (base address without path) and
	/// the endpoint path added to every request.
	/// </summary>
	public class HttpRestClientDto : HttpClientDto, IDisposable
	{
		public HttpClient HttpClient { get; set; }

		public string EndPointExtension { get; set; }

		public void Dispose()
		{
			HttpClient?.Dispose();
		}
	}
}
