/*
 * Extends Castle's IStartable, which brings Start and Stop, and adds sending string messages.
 */
using Castle.Core;

namespace MelbeVex.Infrastructure.Common.Connections;

public interface IExpertTcpClient : IStartable
{
	void WriteToExpert(string message);
}
