/*
 * Holds the services that the real-time transports share, as settable properties, and derives feed
 * tournament-node ids from competition model objects. Discipline, event, phase and unit ids come
 * from the node id generator with the matching node kind. Period ids are instead built locally
 * from the unit id and a code. TournamentNodeIdGenerator must be assigned before any
 * generator-backed id method is called, since those methods call it directly.
 */
using AutoMapper;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.TimingScoringFeed.Bus;
using MelbeVex.TimingScoringFeed.Helper;
using ServiceContracts;
using DradeZa.Feed.ServiceContract;
using Category = MelbeVex.Infrastructure.DomainModel.Competition.Category;

namespace MelbeVex.TimingScoringFeed.Transport.RealTime;

// ReSharper disable once InconsistentNaming
public class TransportRealTimeBase
{
    public IBusWrapper BusWrapper { get; set; }
    public ICommonCodesFactory CommonCodesFactory { get; set; }
    public IExportFolderNameCreator ExportFolderNameCreator { get; set; }
    public ILoggingWrapper LoggingWrapper { get; set; }
    public IMapper Mapper { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }
    public ITournamentNodeIdGenerator TournamentNodeIdGenerator { get; set; }

    public string GetDisciplineId(CompetitionSetting competitionSetting) 
        => TournamentNodeIdGenerator.GetTournamentNodeFrom(competitionSetting, TournamentNodeTypeKind.DISCIPLINE);

    public string GetEventId(Category category) 
        => TournamentNodeIdGenerator.GetTournamentNodeFrom(category, TournamentNodeTypeKind.EVENT);

    /// <summary>
    /// The unit id comes first and is joined to the code with a semicolon, so unit "U1" and code
    /// "P2" give "U1;P2".
    /// </summary>
    public string GetPeriodId(string code, string unitId)
        => $"{unitId};{code}";

    /// <summary>
    /// Phase and unit ids are both taken from the same segment, and only the node kind passed to
    /// the generator tells them apart.
    /// </summary>
    public string GetPhaseId(Segment segment) 
        => TournamentNodeIdGenerator.GetTournamentNodeFrom(segment, TournamentNodeTypeKind.PHASE);

    public string GetUnitId(Segment segment) 
        => TournamentNodeIdGenerator.GetTournamentNodeFrom(segment, TournamentNodeTypeKind.UNIT);
}
