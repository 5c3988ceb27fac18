using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.RunSegment.Rules;

namespace MelbeVex.RunSegment.Installer
{
    /// <summary>
    /// Maps segment parameters and schedules onto CustomRule.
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
        }
    }
}
