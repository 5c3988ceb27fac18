/*
 * A SignalR hub stores an LED colour in app settings, reads and saves the COM connection settings
 * named "LedComConnection", and sends colour commands through Sender. Switching on sends the
 * stored colour and switching off sends minimal channel values. LedLightChanged events from the
 * aggregator call the same switch methods. The settable properties must be assigned before any
 * method runs.
 */
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Event.Connections;
using MelbeVex.Infrastructure.Event.Led;
using Microsoft.AspNetCore.SignalR;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Led;
using System.Drawing;
using System.Text;

namespace MelbeVex.Led
{
	[AuthorizeClients(Clients = "FullAccess")]
	public class LedHub : Hub, ILedHub
	{
		public IConfigurationHelper ConfigurationHelper { get; set; }
		public IConnectionSettingObtainer ConnectionSettingObtainer { get; set; }
		public IEventAggregator EventAggregator { get; set; }
		public ILedComPort Sender { get; set; }

		/// <summary>
		/// The constructor argument is used here because the settable properties cannot have been
		/// assigned while the constructor is still running.
		/// </summary>
		public LedHub(IEventAggregator eventAggregator)
		{
			eventAggregator.GetEvent<LedLightChanged>().Subscribe(HandleLedLightChanged);
		}

		public ComConnectionResponse GetComConnectionSettings(Request request)
		{
			ComConnectionResponse response = new();
			// SettingName is set before each get or save so that the obtainer works on the LED
			// entry.
			ConnectionSettingObtainer.SettingName = "LedComConnection";
			response.Connection = ConnectionSettingObtainer.GetComConnectionSettings();
			response.PortNames = Sender.GetAvailablePortNames();
			return response;
		}

		public GetLedColorResponse GetLedColor(Request request)
		{
			return new()
			{
				LedColor = GetRgbColor()
			};
		}

		public ComConnectionResponse SaveComConnectionSettings(ComConnectionRequest request)
		{
			ComConnectionResponse response = new();
			ConnectionSettingObtainer.SettingName = "LedComConnection";
			ConnectionSettingObtainer.SaveComConnectionSettings(request.Connection);
			EventAggregator.GetEvent<ComConnectionSettingsChanged>().Publish(ComConnectionType.Led);
			return response;
		}

		public Response SaveLedColor(SaveLedColorRequest request)
		{
			// Stored as "R,G,B", so 255,128,0 becomes "255,128,0", the form that GetRgbColor
			// splits back apart.
			string colors = request.LedColor.R + "," + request.LedColor.G + "," + request.LedColor.B;
			ConfigurationHelper.ChangeAppSettings("LedColor", colors);
			ConfigurationHelper.Save();
			return new Response();
		}

		public Response SwitchOffLed(Request request)
		{
			string messageToSendToLed = GetColorMessage(Color.FromArgb(0, 1, 1, 1));
			// The send runs on a thread-pool task, so the response returns at once and a failure
			// in Send never reaches the caller.
			Task.Run(() => { Sender.Send(messageToSendToLed); });
			return new Response();
		}

		public Response SwitchOnLed(Request request)
		{
			string messageToSendToLed = GetColorMessage(GetRgbColor());
			Task.Run(() => { Sender.Send(messageToSendToLed); });
			return new Response();
		}

		/// <summary>
		/// Clamps a channel to 1..64 and formats it as two digits with a leading space: 0 gives "
		/// 01", 5 gives " 05", and 200 gives " 64".
		/// </summary>
		private static string CheckColor(byte color)
		{
			if (color > 0 && color <= 64)
			{
				return $" {color:D2}";
			}
			else if (color > 0)
			{
				return $" {64:D2}";
			}
			else
			{
				return $" {1:D2}";
			}
		}

		/// <summary>
		/// Builds "WR 00 RR GG BB\r" and ignores alpha, so a stored colour of 255,128,5 is sent as
		/// "WR 00 64 64 05\r".
		/// </summary>
		private static string GetColorMessage(Color color)
		{
			StringBuilder message = new();
			message.Append("WR");
			message.Append($" {0:D2}");
			message.Append(CheckColor(color.R));
			message.Append(CheckColor(color.G));
			message.Append(CheckColor(color.B));
			message.Append("\r");
			return message.ToString();
		}

		private Color GetRgbColor()
		{
			string colors = ConfigurationHelper.GetAppSettings("LedColor");
			string[] colorArray = colors.Split(',');
			// With fewer than three parts the result is the default Color, whose channels are 0
			// and are sent as 01. Any parts after the third are ignored, and a part that is not
			// numeric makes Convert.ToInt32 throw.
			if (colorArray.Length >= 3)
			{
				return Color.FromArgb(0, Convert.ToInt32(colorArray[0]), Convert.ToInt32(colorArray[1]), Convert.ToInt32(colorArray[2]));
			}

			return new Color();
		}

		private void HandleLedLightChanged(bool light)
		{
			if (light == true)
			{
				SwitchOnLed(new Request());
			}
			else
			{
				SwitchOffLed(new Request());
			}
		}
	}
}
