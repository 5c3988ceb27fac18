/*
 * Declares how feed configuration is built for an environment, event code, tournament and season.
 * The participant config also needs a venue code and participant name, and the importer
 * configuration is tied to a publisher manager.
 */
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;

namespace MelbeVex.TimingScoringFeed.Installer
{
    public interface IConfiguration
    {
        /// <summary>
        /// The nullable return means callers must handle the case where no participant config is
        /// produced.
        /// </summary>
        IParticipantConfig? CreateConfiguration(DradeZa.Feed.Infrastructure.Models.Environment environment, string eventCode,
            string venueCode, string participantName, string tournament, int season);

        I_ImporterConfiguration CreateImporterConfiguration(IPublisherManager publisherManager,
            DradeZa.Feed.Infrastructure.Models.Environment environment, string eventCode, string tournament, int season);
    }
}
