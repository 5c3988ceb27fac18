/*
 * Holds one profile's participant configurations as a list that the configuration manager fills
 * when it is built and writes back on Save.
 */
using DradeZa.Feed.Infrastructure.Configurations;

namespace DradeZa.Feed.Services.Configurations
{
    internal class ConfigurationHandler : List<ParticipantConfig>
    {
        private readonly ITsfConfigurationManager _configManager;

        public ConfigurationHandler(string profileName, ITsfConfigurationManager configManager)
        {
            _configManager = configManager;
            var loadedConfigs = _configManager.LoadParticipantConfiguration(profileName);
            AddRange(loadedConfigs);
        }

        public void Save()
        {
            // Passes this list itself, so entries added or removed after construction are what get
            // saved.
            _configManager.Save(this);
        }
    }
}
