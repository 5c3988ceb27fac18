using DradeZa.Feed.Infrastructure.Interfaces;
using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices
{
	/// <summary>
	/// Only the participant with the lowest failover level is chosen as master; a null level means
	/// no level is set. Handlers should read IsMaster again after CurrentMasterChanged, because the
	/// event carries no state.
	/// </summary>
	public interface IFailoverHandler
	{
		/// <summary>
		/// Occurs when <see cref="IsMaster"/> changes.
		/// </summary>
		event EventHandler CurrentMasterChanged;
		/// <summary>
		/// Takeover the master role.
		/// </summary>
		/// <returns></returns>
		IResult Takeover();
		/// <summary>
		/// Gets a value indicating whether this participant is the current master.
		/// </summary>
		bool IsMaster { get; }
		/// <summary>
		/// Gets a value indicating whether this participant supports the failover mechanism.
		/// </summary>
		bool FailoverSupport { get; }
		/// <summary>
		/// Gets a value indicating whether the master role will fallover to this participant.
		/// </summary>
		bool AutomaticFailover { get; }
		/// <summary>
		/// Gets a value indicating whether the master role will failback to this participant.
		/// </summary>
		bool AutomaticFailback { get; }
		/// <summary>
		/// Gets the failover level. The failover level of the participant with the lowest failover level will be choosen as master.
		/// </summary>
		int? FailoverLevel { get; }
	}
}
