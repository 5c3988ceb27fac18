/*
 * Contract that asynchronously forwards a method description with one argument to a hub named by
 * the caller.
 */
namespace MelbeVex.Infrastructure.Common.MainBackup;

public interface IMainBackupConnector
{
    Task SendBackupBackend(string hubName, string methodDescription, object argument);
}
