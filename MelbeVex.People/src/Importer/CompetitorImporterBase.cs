/*
 * Writes imported competitor data into a caller's NHibernate session. It finds or creates clubs
 * and nations by their key, and finds the competition event named by an XML document's
 * CompetitionCode attribute. It also links competitors to matching category entries and copies
 * coaches, music with rhythms, planned elements and statistics onto a competitor. Every method
 * works on the session passed in and only calls Get, QueryOver, SaveOrUpdate or Delete, so
 * flushing and committing stay with the caller. The updateAlways flag chooses between overwriting
 * stored values and only filling ones that are still empty.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DtoConverter;

namespace MelbeVex.People.Importer
{
    public class CompetitorImporterBase
    {
        private const string LOG_MESSAGE_SPACE = "        ";

        /// <summary>
        /// Used by most update methods and by EntryToCategory when a category matches; it must be
        /// set first, or those calls throw NullReferenceException.
        /// </summary>
        public ILoggingWrapper LoggingWrapper { set; get; }
        /// <summary>
        /// Only UpdateStatistics uses this, to map imported statistics onto the competitor's
        /// existing Statistic instance.
        /// </summary>
        public AutoMapper.IMapper Mapper { set; get; }
        public ISessionManager SessionManager { set; get; }

        /// <summary>
        /// Returns null for a null or empty short name, so the caller gets no club. Otherwise it
        /// returns the club stored under that short name or saves a new one.
        /// </summary>
        protected Club ClubToDatabase(string nameShort, string nameLong, string nameLong2, NHibernate.ISession session)
        {
            if (string.IsNullOrEmpty(nameShort))
            {
                return null;
            }

            // The short name is the identifier passed to Get. A club found here is returned as
            // stored, so differing long names in the import are not written back.
            var existingClub = session.Get<Club>(nameShort);
            if (existingClub != null)
            {
                return existingClub;
            }

            var club = new Club { ShortName = nameShort, Name = nameLong, Name2 = nameLong2 };
            session.SaveOrUpdate(club);
            return club;
        }

        /// <summary>
        /// Does nothing for a null competitor, a substitute, or a missing category type or level.
        /// Otherwise it either updates the sort order of the competitor's existing entry in the
        /// matching category or creates a new entry there.
        /// </summary>
        protected void EntryToCategory(Competitor competitor, CompetitionEvent competitionEvent, ImportInformationBase importInformation, NHibernate.ISession session)
        {
            if (competitor == null)
            {
                return;
            }

            // Substitutes neither get a new entry nor have an existing entry's sort order changed.
            if (importInformation.IsSubstitute)
            {
                return;
            }

            if (!importInformation.CategoryType.HasValue)
            {
                return;
            }
            var categoryType = importInformation.CategoryType.Value;

            if (!importInformation.CategoryLevel.HasValue)
            {
                return;
            }
            var categoryLevel = importInformation.CategoryLevel.Value;

            var codeIndex = importInformation.CodeIndex;
            var customLevel = importInformation.CustomLevelName;

            // Only the first non-team competition of the event's setting is searched. A null
            // anywhere in the chain (event, setting, competitions, no non-team competition,
            // categories) yields a null category. string.Equals is ordinal, so a null custom level
            // name matches only a null one.
            var category = competitionEvent?.CompetitionSetting?.Competitions?.FirstOrDefault(@event => !@event.IsTeamCompetition)?.Categories?
                .FirstOrDefault(category1 => category1.Type == categoryType && category1.Level == categoryLevel && category1.CodeIndex == codeIndex && 
                                             string.Equals(category1.CustomLevelName, customLevel));
            // Two exits share this branch: no matching category, and a category that already holds
            // an entry for this competitor. The inner check tells them apart.
            if (category == null || category.Entries.Any(entry => Equals(entry.Competitor, competitor) && Equals(entry.Category, category)))
            {
                if (category == null)
                {
                    return;
                }
                var entry = category.Entries.FirstOrDefault(entry => Equals(entry.Competitor, competitor) && Equals(entry.Category, category));
                if (entry != null)
                {
                    // The imported order replaces the stored one, so re-importing with a new order
                    // reorders existing entries without creating duplicates.
                    entry.SortOrder = importInformation.EntryOrder;
                    session.SaveOrUpdate(category);
                }
                LoggingWrapper.Info("Import:        Entry found: " + category.Type);
                return;
            }

            LoggingWrapper.Info("Import:        Entry New: " + category.Type);
            // The entry is built with both the competitor and the category, and the category is
            // then saved after its sort order is set.
            var entryNew = new Entry(competitor, category);
            entryNew.SortOrder = importInformation.EntryOrder;
            session.SaveOrUpdate(category);
        }

        /// <summary>
        /// Returns null when the root has no non-empty CompetitionCode attribute or no event
        /// matches. All events are loaded and compared in memory after ToUpper on both sides, so
        /// "abc" matches "ABC". With several matches the first in list order wins.
        /// </summary>
        protected static CompetitionEvent GetCompetition(XDocument document, NHibernate.ISession session)
        {
            var competitionCode = document.Root?.Attribute("CompetitionCode")?.Value;
            if (string.IsNullOrEmpty(competitionCode))
            {
                return null;
            }

            var compEvents = session.QueryOver<CompetitionEvent>().List();
            return compEvents.FirstOrDefault(@event => @event.CompetitionSetting?.Odf?.CompetitionCode != null 
                                                       && string.Equals(@event.CompetitionSetting.Odf.CompetitionCode.ToUpper(), competitionCode.ToUpper()));
        }

        /// <summary>
        /// Works like ClubToDatabase, keyed by the NOC code. A null or empty code gives null, and
        /// an existing nation keeps its stored long name.
        /// </summary>
        protected Nation NationToDatabase(string nocCode, string longName, NHibernate.ISession session)
        {
            if (string.IsNullOrEmpty(nocCode))
            {
                return null;
            }

            var existingNation = session.Get<Nation>(nocCode);
            if (existingNation != null)
            {
                return existingNation;
            }

            var nation = new Nation { NocCode = nocCode, LongName = longName };
            session.SaveOrUpdate(nation);
            return nation;
        }

        /// <summary>
        /// Both coach fields take the same imported string. Without updateAlways each is filled
        /// only when it is empty, independently. For example, CoachesString "X" with an empty TV
        /// string leaves "X" and sets only the TV field. The competitor is saved even when nothing
        /// changed.
        /// </summary>
        protected void UpdateCoaches(Competitor competitor, ImportInformationBase importInformation, bool updateAlways, NHibernate.ISession session)
        {
            if (competitor == null)
            {
                return;
            }

            if (updateAlways || string.IsNullOrEmpty(competitor.CoachesString))
            {
                competitor.CoachesString = importInformation.Coaches;
                LoggingWrapper.Info("Import:        Coach: " + competitor.CoachesString);
            }

            if (updateAlways || string.IsNullOrEmpty(competitor.CoachesStringTv))
            {
                competitor.CoachesStringTv = importInformation.Coaches;
                LoggingWrapper.Info("Import:        Coach: " + competitor.CoachesStringTv);
            }

            session.SaveOrUpdate(competitor);
        }

        /// <summary>
        /// Short and free music are handled the same way for the music group derived from the
        /// category type. A part is rewritten when updateAlways is set or the stored music of that
        /// group has no title.
        /// </summary>
        protected void UpdateMusicAndRhythms(Competitor competitor, ImportInformationBase importInformation, bool updateAlways, NHibernate.ISession session)
        {
            if (competitor == null)
            {
                return;
            }

            var musicGroup = AutoMapperExtensions.GetMusicGroupFromCategoryType(importInformation.CategoryType);

            if (updateAlways || string.IsNullOrEmpty(competitor.GetShortMusic(musicGroup)?.Title))
            {
                var shortMusic = competitor.CreateShortMusic(musicGroup);
                // If the import has no short music, title and interpret are set to null here.
                shortMusic.Title = importInformation.MusicShort?.Title;
                shortMusic.Interpret = importInformation.MusicShort?.Interpret;

                // Rhythms are replaced only when the import brings at least one. Otherwise the
                // music keeps its current rhythms, even though title and interpret were just
                // overwritten.
                if (importInformation.MusicShort?.Rhythms != null && importInformation.MusicShort.Rhythms.Count > 0)
                {
                    //delete first!
                    if (shortMusic.Rhythms != null)
                    {
                        // Each old rhythm is deleted from the session before the set is replaced,
                        // so old rhythm rows are not left behind. The loop runs over a ToList copy
                        // of the set.
                        foreach (var current in shortMusic.Rhythms.ToList())
                        {
                            session.Delete(current);
                        }
                    }
                    //create new
                    shortMusic.Rhythms = new System.Collections.Generic.HashSet<Infrastructure.DomainModel.Performance.Rhythm>(importInformation.MusicShort.Rhythms);
                }

                // Sets the back-reference on every rhythm now in the set, whether imported or
                // kept, so each rhythm points at this music before the competitor is saved.
                foreach (var rhythm in shortMusic.Rhythms ?? new System.Collections.Generic.HashSet<Infrastructure.DomainModel.Performance.Rhythm>())
                {
                    rhythm.Music = shortMusic;
                }

                LoggingWrapper.Info("Import:        Music Short: " + shortMusic.Interpret + " " + shortMusic.Title);
                // The log text is built by prefixing " | " to each rhythm, then trimming. For
                // rhythms a and b: " | a | b" becomes "| a | b" and then " a | b".
                var rhythmsShort = shortMusic.Rhythms?.Aggregate(string.Empty, (current, rhythm) => current + " | " + rhythm)?.Trim().TrimStart('|');
                LoggingWrapper.Info("Import:        Rhythms Short: " + rhythmsShort);
            }

            if (updateAlways || string.IsNullOrEmpty(competitor.GetFreeMusic(musicGroup)?.Title))
            {
                var freeMusic = competitor.CreateFreeMusic(musicGroup);
                freeMusic.Title = importInformation.MusicFree?.Title;
                freeMusic.Interpret = importInformation.MusicFree?.Interpret;

                if (importInformation.MusicFree?.Rhythms != null && importInformation.MusicFree.Rhythms.Count > 0)
                {
                    //delete first!
                    if (freeMusic.Rhythms != null)
                    {
                        foreach (var current in freeMusic.Rhythms.ToList())
                        {
                            session.Delete(current);
                        }
                    }
                    //create new
                    freeMusic.Rhythms = new System.Collections.Generic.HashSet<Infrastructure.DomainModel.Performance.Rhythm>(importInformation.MusicFree.Rhythms);
                }

                foreach (var rhythm in freeMusic.Rhythms ?? new System.Collections.Generic.HashSet<Infrastructure.DomainModel.Performance.Rhythm>())
                {
                    rhythm.Music = freeMusic;
                }

                LoggingWrapper.Info("Import:        Music Free: " + freeMusic.Interpret + " " + freeMusic.Title);
                var rhythmsFree = freeMusic.Rhythms?.Aggregate(string.Empty, (current, rhythm) => current + " | " + rhythm)?.Trim().TrimStart('|');
                LoggingWrapper.Info("Import:        Rhythms Free: " + rhythmsFree);
            }

            session.SaveOrUpdate(competitor);
        }

        /// <summary>
        /// Short and free planned elements are handled separately, each for its own element group.
        /// A null imported list skips that part. With updateAlways, an empty imported list is still
        /// passed to the create call.
        /// </summary>
        protected void UpdatePlannedElements(Competitor competitor, ImportInformationBase importInformation, bool updateAlways, NHibernate.ISession session)
        {
            if (competitor == null)
            {
                return;
            }

            // The element groups follow from the category type, like the music groups above; the
            // elements of other groups are kept.
            var groupShort = AutoMapperExtensions.GetElementGroupShort(importInformation.CategoryType);
            var groupFree = AutoMapperExtensions.GetElementGroupFree(importInformation.CategoryType);

            // Without updateAlways, elements are only written when none are stored for the group.
            if (importInformation.PlannedElementsShort != null &&
                (updateAlways || competitor.PlannedElementsShort.All(element => element.ElementGroup != groupShort)))
            {
                // Only UnitName, Transition and the target group are copied into the new
                // PlannedElement objects. The list is materialized with ToList before being handed
                // over.
                competitor.CreateShortPlannedElements(groupShort, importInformation.PlannedElementsShort.Select(element => new PlannedElement
                {
                    UnitName = element.UnitName,
                    Transition = element.Transition,
                    ElementGroup = groupShort
                }).ToList());
                LoggingWrapper.Info("Import:        Planned Elements Short: " + string.Join(" ", importInformation.PlannedElementsShort.Select(element => element.UnitName)));
            }

            if (importInformation.PlannedElementsFree != null &&
                (updateAlways || competitor.PlannedElementsFree.All(element => element.ElementGroup != groupFree)))
            {
                competitor.CreateFreePlannedElements(groupFree, importInformation.PlannedElementsFree.Select(element => new PlannedElement
                {
                    UnitName = element.UnitName,
                    Transition = element.Transition,
                    ElementGroup = groupFree
                }).ToList());
                LoggingWrapper.Info("Import:        Planned Elements Free: " + string.Join(" ", importInformation.PlannedElementsFree.Select(element => element.UnitName)));
            }

            session.SaveOrUpdate(competitor);
        }

        /// <summary>
        /// Copies just the three season-best values. A missing Statistic is created first with its
        /// Competitor back-reference set. The Statistic is saved, not the competitor.
        /// </summary>
        protected void UpdateSeasonBest(Competitor competitor, ImportInformationBase importInformation, NHibernate.ISession session)
        {
            if (competitor == null)
            {
                return;
            }

            if (importInformation.Statistic == null)
            {
                return;
            }

            // The imported statistic is also pointed at this competitor, although only its values
            // are copied below.
            importInformation.Statistic.Competitor = competitor;

            if (competitor.Statistic == null)
            {
                competitor.Statistic = new Statistic { Competitor = competitor };
            }

            competitor.Statistic.SeasonBestShort = importInformation.Statistic.SeasonBestShort;
            competitor.Statistic.SeasonBestFree = importInformation.Statistic.SeasonBestFree;
            competitor.Statistic.SeasonBestTotal = importInformation.Statistic.SeasonBestTotal;

            LoggingWrapper.Info("Import:        Season Best: " + competitor.Statistic.SeasonBestShort + " | " + competitor.Statistic.SeasonBestFree + " | " + competitor.Statistic.SeasonBestTotal);

            session.SaveOrUpdate(competitor.Statistic);
        }

        /// <summary>
        /// Like UpdateSeasonBest, but Mapper.Map(source, destination) writes into the existing
        /// Statistic instance. Which fields are copied therefore depends on the mapper
        /// configuration, not on this method.
        /// </summary>
        protected void UpdateStatistics(Competitor competitor, ImportInformationBase importInformation, NHibernate.ISession session)
        {
            if (competitor == null)
            {
                return;
            }

            if (importInformation.Statistic == null)
            {
                return;
            }

            // The imported statistic is pointed at this competitor before it is mapped as the
            // source.
            importInformation.Statistic.Competitor = competitor;

            if (competitor.Statistic == null)
            {
                competitor.Statistic = new Statistic { Competitor = competitor };
            }

            Mapper.Map(importInformation.Statistic, competitor.Statistic);

            // These log lines read back from the competitor's Statistic after mapping, so they
            // show the values stored, not the raw imported ones.
            LoggingWrapper.Info("Import:        Season Best: " + competitor.Statistic.SeasonBestShort + " | " + competitor.Statistic.SeasonBestFree + " | " + competitor.Statistic.SeasonBestTotal);
            LoggingWrapper.Info("Import:        Personal Best: " + competitor.Statistic.PersonalBestShort + " | " + competitor.Statistic.PersonalBestFree + " | " + competitor.Statistic.PersonalBestTotal);
            LoggingWrapper.Info("Import:        World Rank/Points: " + competitor.Statistic.WorldRank + " | " + competitor.Statistic.WorldRankPoints);
            LoggingWrapper.Info("Import:        Junior World Rank/Points: " + competitor.Statistic.WorldRankJunior + " | " + competitor.Statistic.WorldRankPointsJunior);

            session.SaveOrUpdate(competitor.Statistic);
        }
    }
}
