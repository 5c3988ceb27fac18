/*
 * Declares the feed's one link to the message bus. It covers connecting and disconnecting, and the
 * environment, event and venue codes the feed runs under. It reads tournament nodes, progress,
 * registrations, results and race info by id, and publishes, bulk updates and removes transport
 * data along with scoreboard and television commands.
 */
using MelbeVex.SharedCommands;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.ServiceContract;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace MelbeVex.TimingScoringFeed.Bus
{
    public interface IBusWrapper
    {
        void Connect();

        void Disconnect();

        string GetEnvironmentString();

        string GetEventCode();

        string GetVenueCode();

        void PublishMarker(Marker marker);

        void PublishScoreBoardCommand(RemoteCommandFskScb screen);

        void PublishTelevisionCommand(RemoteCommandFskTv screen);

        void ReInit();

        /// <summary>
        /// Dispose is a plain member here because the interface does not derive from IDisposable,
        /// so a using statement cannot wrap an IBusWrapper and callers must call Dispose
        /// themselves.
        /// </summary>
        void Dispose();

        void Clean();

        TournamentNode GetTournamentNodeById(string id);

        Progress GetProgressById(string tournamentNodeId);

        Registration GetRegistrationById(string tournamentNodeId, string participantNodeId);

        Result GetResultById(string id);

        RaceInfo GetRaceInfoById(string tournamentNodeId);

        void PublishCommonCodes(string rootPath);

        void PublishMedalPresenter(string rootPath, IList<string> rscMedals);

        bool IsMainPublisher();

        void Publish(IDataTransportType transportType, string info);

        void BulkUpdate<T>(IList<T> transportTypes);

        void BulkUpdateAndRemove<T>(IList<T> transportTypes, params string[] ids);

        void BulkRemove<T>(IList<T> transportTypes);

        void Remove(IDataTransportType transportType, string info);
    }
}
