/*
 * AutoMapper profile with two scoreboard maps. One reads a CompetitionEvent into a
 * LoadScbSettingsResponse, taking Id as CompetitionId and the three name lengths from
 * CompetitionSetting.Scoreboard. The other writes a SaveScbSettingsRequest onto a
 * ScoreboardCompetition, renaming the three lengths back.
 */
using System.Diagnostics.CodeAnalysis;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Scoreboard;
using ServiceContracts.ScoreBoard;

namespace MelbeVex.Settings.Installer
{
    public class SettingsAutoMapperConfiguration : Profile
    {
        public SettingsAutoMapperConfiguration()
        {
            // Members not listed here are matched by name under AutoMapper's conventions.
            // Expression-based MapFrom yields the default value instead of throwing when
            // CompetitionSetting or Scoreboard is null.
            CreateMap<CompetitionEvent, LoadScbSettingsResponse>()
                .ForMember(x => x.CompetitionId, y => y.MapFrom(x => x.Id))
                .ForMember(x => x.ScoreboardShortNameLength, y => y.MapFrom(x => x.CompetitionSetting.Scoreboard.ScoreboardLengthShort))
                .ForMember(x => x.ScoreboardMediumNameLength, y => y.MapFrom(x => x.CompetitionSetting.Scoreboard.ScoreboardLengthMedium))
                .ForMember(x => x.ScoreboardLongNameLength, y => y.MapFrom(x => x.CompetitionSetting.Scoreboard.ScoreboardLengthLong));

            // Id and CompetitionSetting are ignored, so mapping a request onto an existing
            // ScoreboardCompetition keeps its key and its link to the competition setting.
            CreateMap<SaveScbSettingsRequest, ScoreboardCompetition>()
                .ForMember(x => x.CompetitionSetting, opt => opt.Ignore())
                .ForMember(x => x.Id, opt => opt.Ignore())
                .ForMember(x => x.ScoreboardLengthShort, y => y.MapFrom(x => x.ScoreboardShortNameLength))
                .ForMember(x => x.ScoreboardLengthMedium, y => y.MapFrom(x => x.ScoreboardMediumNameLength))
                .ForMember(x => x.ScoreboardLengthLong, y => y.MapFrom(x => x.ScoreboardLongNameLength));
        }
    }
}
