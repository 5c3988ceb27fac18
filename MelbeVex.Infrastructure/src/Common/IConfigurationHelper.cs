/*
 * Reads, changes and removes app settings by key, including a typed read; Save is a separate call.
 */
namespace MelbeVex.Infrastructure.Common
{
    public interface IConfigurationHelper
    {
        void ChangeAppSettings(string key, string value);
        string GetAppSettings(string key);
        T GetAppSettings<T>(string key);
        void RemoveAppSettings(string key);
        void Save();
    }
}
