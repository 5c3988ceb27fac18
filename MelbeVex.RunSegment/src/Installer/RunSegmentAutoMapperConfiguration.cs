using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.Workflow;
using MelbeVex.RunSegment.Rules;
using ServiceContracts.RunPerformance;

namespace MelbeVex.RunSegment.Installer
{
    /// <summary>
    /// Maps segment parameters and schedules onto CustomRule, and the client's run segment actions
    /// onto the state machine's actions.
    /// </summary>
    public class RunSegmentAutoMapperConfiguration : Profile
    {
        public RunSegmentAutoMapperConfiguration()
        {
            CreateMap<SegmentParameter, CustomRule>();
            // Skips validation of these schedule members, since CustomRule has no counterpart for
            // them.
            CreateMap<SegmentSchedule, CustomRule>()
                .ForSourceMember(schedule => schedule.IceResurfacings, expression => expression.DoNotValidate())
                .ForSourceMember(schedule => schedule.WarmupGroups, expression => expression.DoNotValidate())
                .ForSourceMember(schedule => schedule.Times, expression => expression.DoNotValidate());

            // Each button's action goes to the machine action whose transition does what it says;
            // the segment status workflow (FinishSegment, StartSegment, Start, Restart, Validate,
            // Verify, Approve, Publish, DownloadResults, DetaySetsLeft, StartFocusJudgesDetails)
            // has no transition and maps to null.
            CreateMap<RunSegmentActions, Actions?>().ConvertUsing((action, _) => action switch
            {
                RunSegmentActions.PresentSkater => Actions.PresentSkater,
                RunSegmentActions.SkaterStopped => Actions.SkaterStopped,
                RunSegmentActions.StartPerformance => Actions.StartPerformance,
                RunSegmentActions.StopPerformance => Actions.StopPerformance,
                // End finishes the skater: the client asks first when the judges cannot show scores.
                RunSegmentActions.ShowScores or RunSegmentActions.End => Actions.ShowScores,
                // Leaving the ice to the next skater also ends a warm-up group or an ice resurfacing.
                RunSegmentActions.NextSkater or RunSegmentActions.EndWarmup or RunSegmentActions.IceResurfacingEnded => Actions.NextSkater,
                RunSegmentActions.Pause => Actions.Pause,
                RunSegmentActions.Continue => Actions.Continue,
                RunSegmentActions.StartWarmupGroup => Actions.StartWarmupGroup,
                RunSegmentActions.StartIceResurfacing => Actions.StartIceResurfacing,
                RunSegmentActions.ResetPerformance => Actions.ResetPerformance,
                RunSegmentActions.Stop => Actions.Stop,
                RunSegmentActions.Reset => Actions.Reset,
                RunSegmentActions.Adjust => Actions.Adjust,
                RunSegmentActions.SetStatus => Actions.SetStatus,
                // Warmup is the next group's warm-up while the judges are still marking, which the
                // compact warm-up group panel then ends with EndWarmupGroup.
                RunSegmentActions.StartWarmupDuringJudging or RunSegmentActions.Warmup => Actions.StartWarmupDuringJudging,
                RunSegmentActions.StopWarmupDuringJudging or RunSegmentActions.EndWarmupGroup => Actions.StopWarmupDuringJudging,
                _ => null,
            });
        }
    }
}
