/*
 * Contract for registering a keep-alive configuration and unregistering it again; Unregister takes
 * no argument.
 */
namespace MelbeVex.Infrastructure.Common.Connections;

public interface IKeepAliveHandler
{
    void Register(KeepAliveDto keepAliveDto);

    void Unregister();
}
