/*
 * Builds the code-set lists for the registration document. These are one entry for the competition
 * itself, one per nation, one per individual category plus a single team entry, one per segment as
 * an event unit, and one per phase. Codes come from the injected ResultSystemCode: GetFrom gives
 * the full code at a level, and GetOnlyFrom gives the single-level fields. Nations are read from
 * the database through SessionManager inside a transaction that is rolled back afterwards. Each
 * method returns a new list and keeps no state between calls, and every description is written in
 * English only.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
    public class CodeSet : ICodeSet
    {
        /// <summary>
        ///     It provides the discipline, gender and event codes.
        /// </summary>
        public IResultSystemCode ResultSystemCode { get; set; }

        public ISessionManager SessionManager { get; set; }

        /// <summary>
        /// Creates the code-set for the DT_REGISTRATION type.
        /// Defines the code of the competition
        /// </summary>
        /// <param name="competitionEvent"></param>
        /// <returns></returns>
        public IList<codeSetType> CreateCompetitionCodeSet(CompetitionEvent competitionEvent)
        {
            var codeSetList = new List<codeSetType>();

            // Code is null when the competition setting has no Odf settings.
            var codeSet = new codeSetType
            {
                Code = competitionEvent.CompetitionSetting.Odf?.CompetitionCode,
            };

            var languageSpecificCodeSet = new CodeSetLanguageType
            {
                Language = "ENG",
                Description = competitionEvent.Name
            };

            // The single English language entry uses the competition event's name as its
            // description.
            codeSet.Language = new[] { languageSpecificCodeSet };

            codeSetList.Add(codeSet);


            return codeSetList;
        }

        /// <summary>
        /// Creates the code-set for the DT_REGISTRATION type.
        /// Defines the nation code of an Athlete.
        /// </summary>
        /// <returns>IList<codeSetType> codeSetList</returns>
        public IList<codeSetType> CreateCountryCodeSet(CompetitionEvent competitionEvent)
        {
            var codeSetList = new List<codeSetType>();
            // A new session is opened on each call, and it is disposed together with its
            // transaction when the block ends.
            using (var session = SessionManager.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                // The sorting happens in memory, after List() has loaded every nation.
                var nations = session.QueryOver<Nation>().List().OrderBy(nation => nation?.SortCode);
                // Order is the 1-based position after sorting, not SortCode itself: the first
                // nation gets "1", the next "2", and so on.
                var sortOrder = 1;
                foreach (var nation in nations)
                {
                    // Code and Country both carry the NOC code, and the long name fills both the
                    // description and the long description.
                    var codeSet = new codeSetType
                    {
                        Code = nation?.NocCode,
                        Country = nation?.NocCode,
                        Order = sortOrder++.ToString(),
                        Language = new[]{
                            new CodeSetLanguageType
                            {
                                Language = "ENG",
                                Description = nation?.LongName,
                                LongDescription = nation?.LongName
                            }
                        }
                    };
                    codeSetList.Add(codeSet);
                }
                // The transaction only wraps the read, so nothing is committed. The code sets are
                // already built from copied values at this point.
                transaction.Rollback();
            }
            return codeSetList;
        }

        /// <summary>
        /// Creates the code-set for the DT_REGISTRATION type.
        /// Defines sports, gender and event classes.
        /// </summary>
        /// <returns>IList<codeSetType> codeSetList</returns>
        public IList<codeSetType> CreateEventCodeSet(CompetitionEvent competitionEvent)
        {
            var codeSetList = new List<codeSetType>();
            // One counter runs across both parts, so the team entry's order follows the last
            // individual category. For example, three categories get "1", "2" and "3", and the
            // team entry gets "4", because the team entry does not increment the counter.
            var unitSortOrder = 1;
            var nonTeamCompetition = competitionEvent.CompetitionSetting.GetNonTeamCompetition();
            if (nonTeamCompetition != null)
            {
                foreach (var category in nonTeamCompetition.Categories)
                {
                    // Code is the full event-level code from GetFrom, while Discipline, Gender and
                    // Event take single-level values from GetOnlyFrom. Type is "INDV" for every
                    // category of the non-team competition.
                    var codeSet = new codeSetType
                    {
                        Code = ResultSystemCode.GetFrom(category, Level.Event),
                        Discipline = ResultSystemCode.GetOnlyFrom(category, Level.Discipline),
                        Gender = ResultSystemCode.GetOnlyFrom(category, Level.Gender),
                        Event = ResultSystemCode.GetOnlyFrom(category, Level.Event),
                        Order = unitSortOrder++.ToString(),
                        Type = "INDV",
                        Language = new[]{
                            new CodeSetLanguageType
                            {
                                Language = "ENG",
                                Description = category.Name,
                                LongDescription = category.Name,
                                ShortDescription = category.Name
                            }
                        }
                    };

                    codeSetList.Add(codeSet);
                }
            }

            // When GetTeamCompetition returns null, no team entry is added.
            var teamCompetition = competitionEvent.CompetitionSetting.GetTeamCompetition();
            if (teamCompetition != null)
            {
                // The whole team competition is represented by one entry whose codes come from its
                // first category, while its texts use the team competition's name. If there are no
                // categories, firstCategory is null, and null is what ResultSystemCode then
                // receives.
                var firstCategory = teamCompetition.Categories.FirstOrDefault();
                var codeSet = new codeSetType
                {
                    Code = ResultSystemCode.GetFrom(firstCategory, Level.Event),
                    Discipline = ResultSystemCode.GetOnlyFrom(firstCategory, Level.Discipline),
                    Gender = ResultSystemCode.GetOnlyFrom(firstCategory, Level.Gender),
                    Event = ResultSystemCode.GetOnlyFrom(firstCategory, Level.Event),
                    Order = unitSortOrder.ToString(),
                    Type = "TEAM",
                    Language = new[]{
                            new CodeSetLanguageType
                            {
                                Language = "ENG",
                                Description = teamCompetition.Name,
                                LongDescription = teamCompetition.Name,
                                ShortDescription = teamCompetition.Name
                            }
                        }

                };

                codeSetList.Add(codeSet);
            }

            return codeSetList;
        }

        /// <summary>
        /// Creates the code-set for the DT_REGISTRATION type.
        /// Defines the event unit codes
        /// </summary>
        /// <returns>IList<codeSetType> codeSetList</returns>
        public IList<codeSetType> CreateEventUnitCodeSet(CompetitionEvent competitionEvent)
        {
            var codeSetList = new List<codeSetType>();

            // Each segment returned by GetAllSegments gets exactly one event-unit entry.
            var segments = competitionEvent.CompetitionSetting.GetAllSegments();
            foreach (var segment in segments)
            {
                var category = segment.ParentCategory;
                // Type comes from the category type through GetEventUnitType. Medal is "1" for a
                // medal segment and "0" otherwise. Every entry is marked with Schedule "Y" and
                // carries one extended code of type S that holds the segment's short name.
                var codeSet = new codeSetType
                {
                    Code = ResultSystemCode.GetFrom(segment, Level.EventUnit),
                    Discipline = ResultSystemCode.GetOnlyFrom(segment, Level.Discipline),
                    Gender = ResultSystemCode.GetOnlyFrom(segment, Level.Gender),
                    Event = ResultSystemCode.GetOnlyFrom(segment, Level.Event),
                    Phase = ResultSystemCode.GetOnlyFrom(segment, Level.Phase),
                    EventUnit = ResultSystemCode.GetOnlyFrom(segment, Level.EventUnit),
                    Type = GetEventUnitType(category),
                    Medal = segment.IsMedalSegment() ? "1" : "0",
                    Schedule = "Y",
                    ExtendedCodes = new[]
                    {
                        new ExtendedCodeType
                        {
                            Type = "S",
                            Code = "ENG",
                            Value = segment.ShortName
                        }
                    }
                };
                // For team competitions, the Disciplines and Sprints categories use the segment's
                // short name in Description. The long description still uses the full segment
                // name.
                var isFis = category.Type == Category.Types.Disciplines || category.Type == Category.Types.Sprints;
                // Team-competition texts put the event name first. For example, event "Event",
                // category "Cat" and segment "Seg" give Description "Event - Cat - Seg", or the
                // short name in place of "Seg" for Disciplines and Sprints. An individual event
                // gives "Cat - Seg".
                var description = category.ParentEvent.IsTeamCompetition ?
                    $"{category.ParentEvent.Name} - {category.Name} - {(isFis ? segment.ShortName : segment.Name)}"
                    : $"{category.Name} - {segment.Name}";
                var longDescription = category.ParentEvent.IsTeamCompetition ?
                    $"{category.ParentEvent.Name} - {category.Name} - {segment.Name}"
                    : $"{category.Name} - {segment.Name}";
                // ShortDescription drops the event name for team competitions, giving "Cat - Seg",
                // and is just "Seg" otherwise.
                var shortDescription = category.ParentEvent.IsTeamCompetition ?
                    $"{category.Name} - {segment.Name}"
                    : $"{segment.Name}";
                var languageSpecificCodeSet = new CodeSetLanguageType
                {
                    Language = "ENG",
                    Description = description,
                    LongDescription = longDescription,
                    ShortDescription = shortDescription
                };

                codeSet.Language = new[] { languageSpecificCodeSet };
                codeSetList.Add(codeSet);
            }

            return codeSetList;
        }

        /// <summary>
        /// Creates the code-set for the DT_REGISTRATION type.
        /// Defines the phase codes.
        /// </summary>
        /// <returns>IList<codeSetType> codeSetList</returns>
        public IList<codeSetType> CreatePhaseCodeSet(CompetitionEvent competitionEvent)
        {
            var codeSetList = new List<codeSetType>();

            // A categoryId of 0 means no category has been seen yet. segmentSortOrder restarts at
            // 1 each time the parent category changes, so the segments of categories A, A, B get
            // 1, 2, 1. A category whose segments are not next to each other restarts its count
            // each time it reappears.
            var categoryId = 0;
            var segmentSortOrder = 1;
            var nonTeamCompetition = competitionEvent.CompetitionSetting.GetNonTeamCompetition();
            if (nonTeamCompetition != null)
            {
                var segments = nonTeamCompetition.GetAllSegments();
                foreach (var segment in segments)
                {
                    var currentCategoryId = segment.ParentCategory.Id;
                    if (categoryId == 0 || categoryId != currentCategoryId)
                    {
                        categoryId = currentCategoryId;
                        segmentSortOrder = 1;
                    }
                    // Description pairs the category and segment names, as in "Cat - Seg", while
                    // ShortDescription is just "Seg". Type is the fixed string "3" for every
                    // phase.
                    var codeSet = new codeSetType
                    {
                        Code = ResultSystemCode.GetFrom(segment, Level.Phase),
                        Discipline = ResultSystemCode.GetOnlyFrom(segment, Level.Discipline),
                        Gender = ResultSystemCode.GetOnlyFrom(segment, Level.Gender),
                        Event = ResultSystemCode.GetOnlyFrom(segment, Level.Event),
                        Phase = ResultSystemCode.GetOnlyFrom(segment, Level.Phase),
                        Order = $"{segmentSortOrder++}",
                        Type = "3",
                        Language = new[]{
                            new CodeSetLanguageType
                            {
                                Language = "ENG",
                                Description = $"{segment.ParentCategory.Name} - {segment.Name}",
                                LongDescription = $"{segment.ParentCategory.Name} - {segment.Name}",
                                ShortDescription = $"{segment.Name}"
                            }
                        }
                    };
                    codeSetList.Add(codeSet);
                }
            }

            // Team phases are built only from the first team category's segments. With no team
            // competition, or with no category in it, the individual list is returned unchanged.
            var teamCompetition = competitionEvent.CompetitionSetting.GetTeamCompetition();
            var firstCategory = teamCompetition?.Categories.FirstOrDefault();
            if (firstCategory == null)
            {
                return codeSetList;
            }

            // Team phase orders start again at 1, independent of the individual phases.
            segmentSortOrder = 1;
            foreach (var segment in firstCategory.Segments)
            {
                // The language entry is attached after the initializer, because its texts depend
                // on the kind of segment.
                var codeSet = new codeSetType
                {
                    Code = ResultSystemCode.GetFrom(segment, Level.Phase),
                    Discipline = ResultSystemCode.GetOnlyFrom(segment, Level.Discipline),
                    Gender = ResultSystemCode.GetOnlyFrom(segment, Level.Gender),
                    Event = ResultSystemCode.GetOnlyFrom(segment, Level.Event),
                    Phase = ResultSystemCode.GetOnlyFrom(segment, Level.Phase),
                    Order = $"{segmentSortOrder++}",
                    Type = "3",
                };
                // Short segments are labelled Qualification and all others Final. The longer texts
                // are prefixed with the team competition name, as in "Name Final".
                var description = segment.IsShortSegment() ? $"{teamCompetition.Name} Qualification" : $"{teamCompetition.Name} Final";
                var shortDescription = segment.IsShortSegment() ? $"Qualification" : $"Final";

                var languageSpecificCodeSet = new CodeSetLanguageType
                {
                    Language = "ENG",
                    Description = description,
                    LongDescription = description,
                    ShortDescription = shortDescription
                };

                codeSet.Language = new[] { languageSpecificCodeSet };
                codeSetList.Add(codeSet);
            }
            return codeSetList;
        }

        /// <summary>
        /// Maps a category type to a unit type string: Sprints, Disciplines and Freestyle give
        /// "ATH", Team gives "TEAM", and Relay and MixedRelay give "COUP". Any other type falls to
        /// "NONE".
        /// </summary>
        private static string GetEventUnitType(Category category)
        {
            switch (category.Type)
            {
                case Category.Types.Sprints:
                case Category.Types.Disciplines:
                case Category.Types.Freestyle:
                    return "ATH";
                case Category.Types.Team:
                    return "TEAM";
                case Category.Types.Relay:
                case Category.Types.MixedRelay:
                    return "COUP";
                default:
                    return "NONE";
            }

        }

    }

}
