/*
 * Takes inbound string messages and registers a string callback for outbound ones.
 */
using System;

namespace MelbeVex.Infrastructure.Common.Connections;
public interface IExpertInput
{
	void MessageFromExpert(string message);
	void MessageToExpert(Action<string> messageCallback);
}
