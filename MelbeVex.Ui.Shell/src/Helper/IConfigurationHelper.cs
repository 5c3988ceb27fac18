/*
 * Declares one operation that registers and starts hub connections.
 */
namespace MelbeVex.Ui.Shell.Helper
{
    public interface IConfigurationHelper
    {
        void RegisterAndStartHubConnections();
    }
}
