/*
 * Fills the sport description element of an ODF message at three levels of detail. The
 * parameterless overload sets only the fixed discipline name. The category overload adds gender
 * and event name on top of that. The segment overload adds the sub-event name on top of the
 * category result. At each level, multi-sport competitions take names from the common codes for
 * the competition type, while other competitions use the event, category and segment names
 * directly.
 */
using System;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
    public class SportDescription : ISportDescription
    {
        private const string DISCIPLINE = "Figure Skating";
        public ICommonCodesFactory CommonCodesFactory { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }

        public sportDescriptionDataType GetSportDescription(Infrastructure.DomainModel.Competition.Segment segment)
        {
            var category = segment.ParentCategory;
            var competitionEvent = category.ParentEvent;
            var competitionSetting = competitionEvent.CompetitionSetting;
            // Starting from the category-level result keeps gender, event name and discipline
            // consistent between the category and segment outputs.
            var sportDescription = GetSportDescription(category);

            var commonCodes = CommonCodesFactory.CreateCommonCodes(competitionSetting.CompetitionType);

            // Multi-sport uses the common-codes short unit name; otherwise a team competition
            // joins category and segment names with a space, so category A and segment B give "A
            // B", and any other competition uses the segment name alone.
            if (competitionEvent.CompetitionSetting.IsMultiSportCompetition())
                sportDescription.SubEventName = commonCodes.GetEventUnitShortName(competitionEvent, ResultSystemCode.GetFrom(segment));
            else
                sportDescription.SubEventName = competitionEvent.IsTeamCompetition ? category.Name + " " + segment.Name : segment.Name;

            CommonCodesFactory.Dispose(commonCodes);
            return sportDescription;
        }

        public sportDescriptionDataType GetSportDescription(Category category)
        {
            var competitionEvent = category.ParentEvent;
            var competitionSetting = competitionEvent.CompetitionSetting;
            var isTeamCompetition = competitionEvent.IsTeamCompetition;

            var sportDescription = GetSportDescription();
            sportDescription.Gender = ToOdfGender(category.Type, isTeamCompetition);

            var commonCodes = CommonCodesFactory.CreateCommonCodes(competitionSetting.CompetitionType);

            // The event name lookup always passes the senior level; outside multi-sport, team
            // competitions use the event name and all others the category name.
            if (competitionEvent.CompetitionSetting.IsMultiSportCompetition())
                sportDescription.EventName = commonCodes.GetEventName(competitionEvent, ResultSystemCode.GetFrom(category, Level.Senior));
            else
                sportDescription.EventName = isTeamCompetition ? competitionEvent.Name : category.Name;

            CommonCodesFactory.Dispose(commonCodes);
            return sportDescription;
        }

        public sportDescriptionDataType GetSportDescription()
        {
            // SubEventName starts as null; only the segment overload fills it.
            return new sportDescriptionDataType
                {
                    DisciplineName = DISCIPLINE,
                    SubEventName = null
                };
        }

        private static string ToOdfGender(Category.Types type, bool isTeamCompetition)
        {
            // Team competitions always report X whatever the category type; otherwise Men maps to
            // M, Ladies to W, and every other type to X.
            if (isTeamCompetition) return "X";
            
            switch (type)
            {
                case Category.Types.Men:
                    return "M";
                case Category.Types.Ladies:
                    return "W";
                default:
                    return "X";
            }
        }
    }
}
