using AutoMapper;
using MelbeVex.Infrastructure.Common;
using static MelbeVex.Infrastructure.DomainModel.Competition.Segment;
using DradeZa.Feed.ServiceContract;

namespace MelbeVex.TimingScoringFeed.Installer;

/// <summary>
/// AutoMapper profile that translates internal result and schedule states into the feed's status
/// kinds; both maps go through fixed switches rather than name matching.
/// </summary>
public class TsfAutoMapperConfiguration : Profile
{
    public TsfAutoMapperConfiguration()
    {
        //mapping Can not be done at TsfResultStatusExtension because BaseXOfYStatusKind is defined in DradeZa.Feed.ServiceContract
        CreateMap<ResultStatusType , BaseXOfYStatusKind>()
            .ConvertUsing(TsfResultStatusTypeConverter);
        CreateMap<ScheduleStatus, TournamentNodeStatusKind>()
            .ConvertUsing(TsfScheduleStatusTypeConverter);
    }

    /// <summary>
    /// The second parameter is the destination AutoMapper passes in and is ignored, so an existing
    /// value never survives the conversion.
    /// </summary>
    private static BaseXOfYStatusKind TsfResultStatusTypeConverter(ResultStatusType resultStatusType, BaseXOfYStatusKind baseXofYStatusKind)
    {
        // Any state without a case here, including values added to ResultStatusType later, maps to
        // None instead of failing.
        switch (resultStatusType)
        {
            case ResultStatusType.NotPreSelected:
                return BaseXOfYStatusKind.NotPreselected;
            // Internal names differ from feed names, so Preliminary becomes Provisional and
            // FinalPreselection becomes Preselected; keep pairs aligned by meaning, not spelling.
            case ResultStatusType.Preliminary:
                return BaseXOfYStatusKind.Provisional;
            case ResultStatusType.OFFICIAL:
                return BaseXOfYStatusKind.Official;
            case ResultStatusType.ProtestBeingProcessed:
                return BaseXOfYStatusKind.Protest;
            case ResultStatusType.Corrected:
                return BaseXOfYStatusKind.Correction;
            case ResultStatusType.Modified:
                return BaseXOfYStatusKind.Modification;
            case ResultStatusType.Deleted:
                return BaseXOfYStatusKind.Deletion;
            case ResultStatusType.FinalPreselection:
                return BaseXOfYStatusKind.Preselected;
            default:
                return BaseXOfYStatusKind.None;
        }
    }

    /// <summary>
    /// Schedule names mostly match one to one, yet the mapping stays explicit so renaming either
    /// enum cannot silently shift values.
    /// </summary>
    private static TournamentNodeStatusKind TsfScheduleStatusTypeConverter(ScheduleStatus scheduleStatus, TournamentNodeStatusKind arg2)
    {
        switch (scheduleStatus)
        {
            case ScheduleStatus.Scheduled:
                return TournamentNodeStatusKind.Scheduled;
            case ScheduleStatus.Waiting:
                return TournamentNodeStatusKind.Waiting;
            case ScheduleStatus.Shortened:
                return TournamentNodeStatusKind.Shortened;
            case ScheduleStatus.Unofficial:
                return TournamentNodeStatusKind.Unofficial;
            case ScheduleStatus.Rescheduled:
                return TournamentNodeStatusKind.Rescheduled;
            case ScheduleStatus.Final:
                return TournamentNodeStatusKind.Final;
            case ScheduleStatus.Postponed:
                return TournamentNodeStatusKind.Postponed;
            case ScheduleStatus.Informal:
                return TournamentNodeStatusKind.Informal;
            // Inofficial and Unofficial are separate states on both sides and must not be merged.
            case ScheduleStatus.Inofficial:
                return TournamentNodeStatusKind.Inofficial;
            case ScheduleStatus.Official:
                return TournamentNodeStatusKind.Official;
            case ScheduleStatus.Cancelled:
                return TournamentNodeStatusKind.Canceled;
            // Unlisted schedule states fall back to None.
            default:
                return TournamentNodeStatusKind.None;
        }
    }
}
