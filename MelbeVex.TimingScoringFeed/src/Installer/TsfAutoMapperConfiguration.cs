/*
 * Registers AutoMapper conversions from the internal result and schedule status enums to the feed
 * contract's status kinds. Each conversion is a static switch handed to ConvertUsing, so
 * AutoMapper calls it whenever one of these enum pairs is mapped, including when it is a member of
 * a larger object. Both switches end in an UNDEFINED default rather than throwing.
 */
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using static MelbeVex.Infrastructure.DomainModel.Competition.Segment;
using DradeZa.Feed.ServiceContract;

namespace MelbeVex.TimingScoringFeed.Installer;

public class TsfAutoMapperConfiguration : Profile
{
    /// <summary>
    /// AutoMapper runs this constructor when the Profile is added to its configuration; the maps
    /// exist only after that.
    /// </summary>
    public TsfAutoMapperConfiguration()
    {
        //mapping Can not be done at TsfResultStatusExtension because BaseXOfYStatusKind is defined in DradeZa.Feed.ServiceContract
        CreateMap<ResultStatusType , BaseXOfYStatusKind>()
            .ConvertUsing(TsfResultStatusTypeConverter);
        CreateMap<ScheduleStatus, TournamentNodeStatusKind>()
            .ConvertUsing(TsfScheduleStatusTypeConverter);
    }

    /// <summary>
    /// The second argument is the destination's existing value, which AutoMapper passes in, but the
    /// result depends on the source value alone, e.g. Deleted gives DELETION whatever the
    /// destination held.
    /// </summary>
    private static BaseXOfYStatusKind TsfResultStatusTypeConverter(ResultStatusType resultStatusType, BaseXOfYStatusKind baseXofYStatusKind)
    {
        // Any state without a case here, including values added to ResultStatusType later, maps to
        // UNDEFINED instead of failing.
        switch (resultStatusType)
        {
            // NotPreSelected and FinalPreselection map to different feed kinds, NOTPRESELECTED and
            // PRESELECTED, so the two must not be merged.
            case ResultStatusType.NotPreSelected:
                return BaseXOfYStatusKind.NOTPRESELECTED;
            // Internal names differ from feed names, so FinalPreselection becomes PRESELECTED and
            // Corrected becomes CORRECTION; keep pairs aligned by meaning, not spelling.
            case ResultStatusType.PROVISIONAL:
                return BaseXOfYStatusKind.PROVISIONAL;
            case ResultStatusType.OFFICIAL:
                return BaseXOfYStatusKind.OFFICIAL;
            case ResultStatusType.PROTESTED:
                return BaseXOfYStatusKind.PROTESTED;
            case ResultStatusType.Corrected:
                return BaseXOfYStatusKind.CORRECTION;
            case ResultStatusType.Modified:
                return BaseXOfYStatusKind.MODIFICATION;
            case ResultStatusType.Deleted:
                return BaseXOfYStatusKind.DELETION;
            case ResultStatusType.FinalPreselection:
                return BaseXOfYStatusKind.PRESELECTED;
            default:
                return BaseXOfYStatusKind.UNDEFINED;
        }
    }

    /// <summary>
    /// Follows the same pattern as the result converter: a one-to-one switch whose result depends
    /// on the source value only.
    /// </summary>
    private static TournamentNodeStatusKind TsfScheduleStatusTypeConverter(ScheduleStatus scheduleStatus, TournamentNodeStatusKind tournamentNodeStatusKind)
    {
        switch (scheduleStatus)
        {
            case ScheduleStatus.Scheduled:
                return TournamentNodeStatusKind.SCHEDULED;
            case ScheduleStatus.Waiting:
                return TournamentNodeStatusKind.WAITING;
            case ScheduleStatus.Shortened:
                return TournamentNodeStatusKind.SHORTENED;
            case ScheduleStatus.Unofficial:
                return TournamentNodeStatusKind.UNOFFICIAL;
            case ScheduleStatus.Rescheduled:
                return TournamentNodeStatusKind.RESCHEDULED;
            case ScheduleStatus.Final:
                return TournamentNodeStatusKind.FINAL;
            case ScheduleStatus.Postponed:
                return TournamentNodeStatusKind.POSTPONED;
            case ScheduleStatus.Informal:
                return TournamentNodeStatusKind.INFORMAL;
            // Inofficial and Unofficial are separate source states, and each keeps its own feed
            // kind.
            case ScheduleStatus.Inofficial:
                return TournamentNodeStatusKind.INOFFICIAL;
            case ScheduleStatus.Official:
                return TournamentNodeStatusKind.OFFICIAL;
            case ScheduleStatus.Cancelled:
                return TournamentNodeStatusKind.CANCELLED;
            // Unlisted schedule states fall back to UNDEFINED.
            default:
                return TournamentNodeStatusKind.UNDEFINED;
        }
    }
}
