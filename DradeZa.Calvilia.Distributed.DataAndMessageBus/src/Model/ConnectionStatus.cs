namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
	/// <summary>
	/// Values are distinct bits, but the shown members are used one at a time as states; Lost is
	/// final even after the connection comes back.
	/// </summary>
	public enum ConnectionStatus
	{
		/// <summary>
		/// Is returned when the connector has not yet connected.
		/// Note that neither RENLAREX nor STDK provide disconnection handling in this status.
		/// </summary>
		Undefined = 0x0,

		/// <summary>
		/// The publisher connector has never been enabled and the message bus is not established.
		/// Note that commonly, this status cannot be achieved, because at least one inventory is available.
		/// An inventory item is sent if there's a least one publisher in the given intra-service connection.
		/// Even a disabled publisher provides an inventory item.
		/// </summary>
		Disconnected = 0x1,

		/// <summary>
		/// The message bus is established.
		/// </summary>
		Connected = 0x2,

		/// <summary>
		/// The publisher connector transited from <see cref="ConnectionStatus.Connected"/> to <see cref="ConnectionStatus.Lost"/> state.
		/// Note: Even if the connection was reestablished or repaired afterwards, the connector remains in this status.
		/// Note: This state is only reached if the publisher was disabled beforehands.
		/// </summary>
		Lost = 0x4,

		/// <summary>
		/// The connection reported an error.
		/// </summary>
		Error = 0x8,
	}
}
