/*
 * Works out how many competitors a segment qualifies into the next one. The checks run in order,
 * and any failing check returns 0. A nonzero count comes only from a segment that is not Free, in
 * a category whose event is not a team competition, under one of the listed competition types, for
 * one of four category types.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.RunSegment.Rules
{
    public class RuleBase
    {
        private Segment _segment;

        public RuleBase(Segment segment)
        {
            this._segment = segment;
        }

        public int GetNumberQualified()
        {
            // Free segments qualify no one, whatever the event.
            if (this._segment.SegmentType == Segment.Types.Free)
            {
                return 0;
            }

            var category = this._segment.ParentCategory;
            if (category == null)
            {
                return 0;
            }

            var ev = category.ParentEvent;
            if (ev.IsTeamCompetition)
            {
                return 0;
            }

            var competitionType = ev.CompetitionSetting?.CompetitionType;
            // With no competition setting the type is null, matches none of these, and the method
            // returns 0.
            var judgingNumberOfLists = competitionType == CompetitionType.InternationalJudgingSystem
                                       || competitionType == CompetitionType.JudgeTraining
                                       || competitionType == CompetitionType.CompetitionPreview
                                       || competitionType == CompetitionType.NationalChampionshipPreview
                                       || competitionType == CompetitionType.CompetitionDivision 
                                       || competitionType == CompetitionType.CompetitionDivision2
                                       || competitionType == CompetitionType.NationalDevelopmentOrJuvenileChampionship;

            if (!judgingNumberOfLists)
            {
                return 0;
            }

            var categoryType = category.Type; 

            // One and Pairs give 20, Men gives 16, Ladies and SinglesTeam give 24; for example, a
            // non-Free Men segment under InternationalJudgingSystem qualifies 16.
            switch (categoryType)
            {
                case Category.Types.One:
                case Category.Types.Pairs:
                    return 20;
                case Category.Types.Men:
                    return 16;
                case Category.Types.Ladies:
                case Category.Types.SinglesTeam:
                    return 24;
                default:
                    return 0;
            }
        }
    }
}
