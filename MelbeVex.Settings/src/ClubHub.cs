/*
 * SignalR hub for full-access clients that stores clubs keyed by short name, together with two PDF
 * flags of a competition. Each call opens its own session from SessionManager and, when it writes,
 * commits a transaction before returning. SaveClub and ImportClubs share one add-or-update rule
 * that copies only Name and Name2, while the export works purely on the clubs passed in.
 */
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using Microsoft.AspNetCore.SignalR;
using NHibernate.Linq;
using ServiceContracts;
using ServiceContracts.Settings;

namespace MelbeVex.Settings
{
    /// <summary>
    /// The clubs, keyed by their short name, with their XML import and export, and whether a
    /// competition's PDFs show club and nation.
    /// </summary>
    [AuthorizeClients(Clients = "FullAccess")]
    public class ClubHub : Hub, IClubManagement
    {
        public IClubImExporter ClubImExporter { get; set; }
        public ISessionManager SessionManager { get; set; }

        public DeleteClubResponse DeleteClub(DeleteClubRequest request)
        {
            using var session = SessionManager.GetSession();
            using var transaction = session.BeginTransaction();
            session.Delete(session.Get<Club>(request.ShortName));
            transaction.Commit();
            return new DeleteClubResponse();
        }

        /// <summary>
        /// The XML is built from the clubs sent, not from the stored ones.
        /// </summary>
        public ExportClubsResponse ExportClubs(ExportClubsRequest request)
        {
            // A missing list exports as an empty set of clubs.
            return new ExportClubsResponse { ImportXml = ClubImExporter.Export(request.Clubs ?? Enumerable.Empty<ClubDto>()) };
        }

        public GetClubsResponse GetClubs(GetClubsRequest request)
        {
            using var session = SessionManager.GetSession();
            var clubs = session.Query<Club>();
            // A null request or an empty short name returns every club; otherwise the comparison
            // on the key yields at most one.
            if (!string.IsNullOrEmpty(request?.ShortName))
                clubs = clubs.Where(club => club.ShortName == request.ShortName);

            // ToList runs the ordered query in the database before ToDto maps the results in
            // memory.
            return new GetClubsResponse { Clubs = clubs.OrderBy(club => club.ShortName).ToList().Select(ToDto).ToList() };
        }

        public ClubSettingsResponse GetClubSettings(GetClubSettingsRequest request)
        {
            using var session = SessionManager.GetSession();
            // The competition must exist, because its setting is read straight from the loaded
            // event.
            var competitionSetting = session.Get<CompetitionEvent>(request.CompetitionId).CompetitionSetting;
            return new ClubSettingsResponse { CompetitionId = request.CompetitionId, PdfShowClub = competitionSetting.PdfShowClub, PdfShowNation = competitionSetting.PdfShowNation };
        }

        /// <summary>
        /// Adds the clubs of the file and updates those already stored; clubs without a short name
        /// are skipped.
        /// </summary>
        public ImportClubsResponse ImportClubs(ImportClubsRequest request)
        {
            // The filtered list is also what the response returns, so skipped clubs are not echoed
            // back.
            var clubs = ClubImExporter.Import(request.ImportXml).Where(club => !string.IsNullOrEmpty(club.ShortName)).ToList();
            using var session = SessionManager.GetSession();
            using var transaction = session.BeginTransaction();
            foreach (var dto in clubs)
            {
                // An existing club keeps its key and has only Name and Name2 overwritten; a new
                // club is created with the file's short name.
                var club = session.Get<Club>(dto.ShortName) ?? new Club { ShortName = dto.ShortName };
                club.Name = dto.Name;
                club.Name2 = dto.Name2;
                session.SaveOrUpdate(club);
            }
            transaction.Commit();
            return new ImportClubsResponse { Clubs = clubs };
        }

        public SaveClubResponse SaveClub(SaveClubRequest request)
        {
            using var session = SessionManager.GetSession();
            using var transaction = session.BeginTransaction();
            // Applies the same add-or-update rule as the import, for a single club.
            var club = session.Get<Club>(request.Club.ShortName) ?? new Club { ShortName = request.Club.ShortName };
            club.Name = request.Club.Name;
            club.Name2 = request.Club.Name2;
            session.SaveOrUpdate(club);
            transaction.Commit();
            return new SaveClubResponse { SavedClub = ToDto(club) };
        }

        public ClubSettingsResponse SaveClubSettings(SetClubSettingsRequest request)
        {
            using var session = SessionManager.GetSession();
            using var transaction = session.BeginTransaction();
            var competitionSetting = session.Get<CompetitionEvent>(request.CompetitionId).CompetitionSetting;
            competitionSetting.PdfShowClub = request.PdfShowClub;
            competitionSetting.PdfShowNation = request.PdfShowNation;
            // No save call is needed: the setting was loaded by this session, so NHibernate's
            // change tracking writes the new flags when the commit flushes.
            transaction.Commit();
            return new ClubSettingsResponse { CompetitionId = request.CompetitionId, PdfShowClub = competitionSetting.PdfShowClub, PdfShowNation = competitionSetting.PdfShowNation };
        }

        private static ClubDto ToDto(Club club)
        {
            return new ClubDto { ShortName = club.ShortName, Name = club.Name, Name2 = club.Name2 };
        }
    }
}
