using Castle.Core;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.Event.Connections;

namespace MelbeVex.Led.LedHandling
{
	/// <summary>
	/// Wraps the port handler under the "LedComConnection" setting, the same name the hub uses.
	/// </summary>
	public class LedComPort : ILedComPort, IStartable
	{
		private readonly IComPortHandler _connection;
		private readonly IPermissionManagement _permissionManagement;

		public LedComPort(IComPortHandler connection, IPermissionManagement permissionManagement)
		{
			_connection = connection;
			_permissionManagement = permissionManagement;
			_connection.SetConnectionName("LedComConnection");
			_connection.ComConnectionType = ComConnectionType.Led;
		}

		public IList<string> GetAvailablePortNames()
		{
			return _connection.GetAvailablePortNames();
		}

		public void Send(string message)
		{
			_connection.Send(message);
		}

		/// <summary>
		/// The port is opened only in Olympic mode, the mode in which the port handler opens it. In
		/// any other mode it is stopped, so it is never left open.
		/// </summary>
		public void Start()
		{
			if (_permissionManagement.GetUserMode() != UserMode.Olympic)
			{
				Stop();
				return;
			}

			_connection.Start();
		}

		public void Stop()
		{
			_connection.Stop();
		}
	}
}
