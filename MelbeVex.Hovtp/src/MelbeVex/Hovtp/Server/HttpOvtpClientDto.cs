using System;
using DradeZa.HttpOvtp;

namespace MelbeVex.Hovtp.Server
{
	/// <summary>
	/// Sending state of one HOVTP receiver: its client and the serial number the next message
	/// carries (0 while none has been recorded).
	/// </summary>
	public class HttpOvtpClientDto : HttpClientDto, IDisposable
	{
		public HttpOvtpClient HttpOvtpClient { get; set; }

		public long NextSerialNumber { get; set; }

		public void Dispose()
		{
			HttpOvtpClient?.Dispose();
		}
	}
}
