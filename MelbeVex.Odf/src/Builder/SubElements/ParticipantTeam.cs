/*
 * Builds the ODF team records for one competition event: couples, team-of-teams entries and
 * synchronized teams, each as a teamType. CreateTeamsFor stores the event and fills two
 * dictionaries, keyed by accredited couples and by accredited synchronized teams, with one
 * registered event per category, numbered in ranking order. CreateTeamTypes then turns those
 * dictionaries into teamType objects and adds one record per team accreditation. In a
 * DT_PARTIC_TEAMS_UPDATE message without IsParticAll, only competitors with a non-empty
 * ModificationIndicator are written, and modification indicators are set only in update messages.
 * Each CreateTeamsFor call overwrites the stored event and both dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;
using NHibernate;

namespace MelbeVex.Odf.Builder.SubElements
{
    /// <summary>
    /// The service properties are used without null checks, so every service needed by the path
    /// taken must be assigned before CreateTeamsFor runs.
    /// </summary>
    public class ParticipantTeam : ITeam
    {
        private readonly OdfMessageParameter _odfMessageParameter;
        /// <summary>
        /// Set by CreateTeamsFor and read by every builder method below, so those methods only work
        /// after that call.
        /// </summary>
        private CompetitionEvent _competitionEvent;
        /// <summary>
        /// Keys are the couples chosen by SelectAccreditedCouples, and values collect their
        /// registered events. AddRegisteredEventCouple only adds to existing keys, so entries of
        /// couples that were not selected are dropped.
        /// </summary>
        private IDictionary<Couple, List<registeredEventType>> _coupleEventDictionary;
        /// <summary>
        /// Same rule as the couple dictionary, filled by SelectAccreditedSynchronizedTeams and
        /// AddRegisteredEventSynchronizedTeam.
        /// </summary>
        private IDictionary<SynchronizedTeam, List<registeredEventType>> _synchronizedTeamEventDictionary;

        public IComposition Composition { get; set; }
        public IEventEntry EventEntry { get; set; }
        public IGenderShortNames GenderNames { get; set; }
        public IOdfCache OdfCache { get; set; }
        public IPrintNamesGenerator PrintNamesGenerator { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }
        public Infrastructure.Common.Calculation.ISeasonBestRankingCalcFactory SeasonBestRankingCalcFactory { get; set; }
        public ITeamOfficials TeamOfficials { get; set; }
        public ITeamOfTeamAthleteResult TeamOfTeamAthleteResult { get; set; }
        public ITelevisionNamesGenerator TelevisionNamesGenerator { get; set; }

        public ParticipantTeam()
        {
            // A plain DT_PARTIC_TEAMS message is not an update, so every accreditation is included
            // and no modification indicator is written.
            _odfMessageParameter = new OdfMessageParameter { MessageType = documentTypeType.DT_PARTIC_TEAMS };
        }

        public ParticipantTeam(OdfMessageParameter odfMessageParameter)
        {
            // The message type and IsParticAll given here decide both the filtering by
            // modification indicator and whether indicators are written.
            _odfMessageParameter = odfMessageParameter;
        }

        /// <summary>
        /// The passed modificationIndicator is used only in update messages with IsParticAll set.
        /// It then replaces each competitor's own indicator.
        /// </summary>
        public IList<teamType> CreateTeamsFor(CompetitionEvent competitionEvent, ModificationIndicatorType modificationIndicator = ModificationIndicatorType.U)
        {
            this._competitionEvent = competitionEvent;
            var competitionSetting = competitionEvent.CompetitionSetting;
            // Both dictionaries must be filled before CreateTeamTypes reads them. Each fill starts
            // from a freshly selected key set.
            CreateCouples(competitionSetting);
            CreateSynchronizedTeams(competitionSetting);

            return CreateTeamTypes(modificationIndicator);
        }

        private void AddCouples(ICollection<teamType> teamTypes, ModificationIndicatorType modificationIndicator)
        {
            // new couples
            foreach (var couple in _coupleEventDictionary.Keys)
            {
                var teamType = CreateCoupleType(couple, modificationIndicator);
                // The array is empty when a selected couple had no active entry in any considered
                // category, and the couple is still written.
                teamType.Discipline.RegisteredEvent = _coupleEventDictionary[couple].ToArray();
                teamTypes.Add(teamType);
            }
        }

        private void AddRegisteredEventCouple(Couple couple, Category category, int order)
        {
            // The null check covers entries whose competitor is not a Couple, and the key check
            // skips couples left out of the selection.
            if (couple != null && _coupleEventDictionary.ContainsKey(couple))
            {
                _coupleEventDictionary[couple].Add(CreateRegisteredEventType(couple, category, order));
            }
        }

        private void AddRegisteredEventSynchronizedTeam(SynchronizedTeam synchronizedTeam, Category category, int order)
        {
            if (synchronizedTeam != null && _synchronizedTeamEventDictionary.ContainsKey(synchronizedTeam))
            {
                _synchronizedTeamEventDictionary[synchronizedTeam].Add(CreateRegisteredEventType(synchronizedTeam, category, order));
            }
        }

        private void AddSynchronizedTeams(ICollection<teamType> teamTypes, ModificationIndicatorType modificationIndicator)
        {
            // new synchronized team
            foreach (var synchronizedTeam in _synchronizedTeamEventDictionary.Keys)
            {
                var teamType = CreateSynchronizedTeamType(synchronizedTeam, modificationIndicator);
                teamType.Discipline.RegisteredEvent = _synchronizedTeamEventDictionary[synchronizedTeam].ToArray();
                teamTypes.Add(teamType);
            }
        }

        private void AddTeams(List<teamType> teamTypes, ModificationIndicatorType modificationIndicator)
        {
            var accreditations = _competitionEvent.CompetitionSetting.TeamAccreditations;
            // In a partial update, only teams whose own ModificationIndicator is non-empty are
            // sent. Otherwise every team accreditation is sent.
            if (_odfMessageParameter.MessageType == documentTypeType.DT_PARTIC_TEAMS_UPDATE &&
                !_odfMessageParameter.IsParticAll)
            {
                var teams = accreditations
                    .Where(x => !string.IsNullOrEmpty(x.Key.ModificationIndicator))
                    .Select(pair => CreateTeam(pair, modificationIndicator));

                teamTypes.AddRange(teams);
            }
            else
            {
                // teamAccreditations
                var teams = accreditations
                    .Select(pair => CreateTeam(pair, modificationIndicator));

                teamTypes.AddRange(teams);
            }
        }

        private void CreateCouples(CompetitionSetting competitionSetting)
        {
            // Rebuilds the couple key set first, because registrations are only kept for keys that
            // already exist.
            SelectAccreditedCouples();

            // Takes the non-team competition's categories other than Men, Ladies and
            // SynchronizedSkating. Without a non-team competition the list is empty and no couple
            // gets an event.
            var singlesCategories = competitionSetting.GetNonTeamCompetition()?.Categories
                                    .Where(x => x.Type != Category.Types.Men && x.Type != Category.Types.Ladies && x.Type != Category.Types.SynchronizedSkating) ?? new List<Category>();

            // One calculator is shared by all categories and handed back to the factory after the
            // loop.
            var seasonBestRankingCalc = SeasonBestRankingCalcFactory.Create();
            foreach (var category in singlesCategories)
            {
                // all entries are considered
                var allEntries = category.Entries.Where(x => x.Status != EntryStatus.Inactive).ToList();

                // order by world rank, country, ISUName
                var couples = allEntries
                    .Where(entry => entry.Competitor is Couple)
                    .Select(entry => entry.Competitor as Couple).ToList();
                if (couples.Count > 0)
                {
                    // Replaced for each category and group just before its order numbers are
                    // assigned, so the cache holds the ranks of the group being numbered.
                    OdfCache.SeasonBestRanks = seasonBestRankingCalc.Calculate(couples);

                    // A world rank above zero sorts as itself, and a missing or zero rank becomes
                    // int.MaxValue. For example, ranks 5, 0 and 2 sort as 2, 5, then the unranked
                    // couple. Ties are broken by NOC sort code, then by name.
                    var orderedCouples = couples
                        // world rank
                        .OrderBy(couple => couple?.Statistic?.GetWorldRank(category.Level) > 0 ? couple.Statistic.GetWorldRank(category.Level) : int.MaxValue)
                        // only useful for S-U-category
                        .ThenBy(couple => couple.GetNocSortCode())
                        // only useful for S-U-category
                        .ThenBy(couple => couple.GetName());
                    // Order numbers restart at 1 for every category.
                    var order = 1;
                    foreach (var orderedCouple in orderedCouples)
                    {
                        AddRegisteredEventCouple(orderedCouple, category, order++);
                    }
                }

                // order by world rank, country, ISUName
                var teamMembers = allEntries
                    .Where(entry => entry.Competitor is Team)
                    .Select(entry => entry.Competitor as Team)
                    .SelectMany(team => team?.Members)
                    .Where(pair => pair.Value.ParticipationType == category.Type)
                    .Select(pair => pair.Key).ToList();

                // These are members of Team entries whose ParticipationType matches this category,
                // taken from the members' keys. They get their own ranking and a numbering that
                // starts again at 1.
                if (teamMembers.Count > 0)
                {
                    // Overwrites the ranks calculated above for the directly entered couples of
                    // this category.
                    OdfCache.SeasonBestRanks = seasonBestRankingCalc.Calculate(teamMembers);

                    var ordered = teamMembers
                        // world rank
                        .OrderBy(competitor => competitor?.Statistic?.GetWorldRank(category.Level) > 0 ? competitor.Statistic.GetWorldRank(category.Level) : int.MaxValue)
                        // only useful for S-U-category
                        .ThenBy(competitor => competitor.GetNocSortCode())
                        // only useful for S-U-category
                        .ThenBy(competitor => competitor.GetName());
                    var order = 1;
                    foreach (var singleAthlete in ordered)
                    {
                        // Members that are not couples are ranked but skipped, and they do not use
                        // up an order number, so couples are numbered 1, 2, 3 without gaps.
                        var couple = singleAthlete as Couple;
                        if (couple != null)
                        {
                            AddRegisteredEventCouple(couple, category, order++);
                        }
                    }
                }
            }
            // Returns the shared calculator to the factory after all categories are done.
            SeasonBestRankingCalcFactory.Dispose(seasonBestRankingCalc);
        }

        /// <summary>
        /// Turns the couple members of a team into team-of-teams composition rows. Single members
        /// are skipped here and handled by CreateSingleAthletes.
        /// </summary>
        private teamofteamscompositionType[] CreateCouplesForTeams(IEnumerable<TeamMember> members)
        {
            var teamOfTeamsCompositionTypes = new List<teamofteamscompositionType>();
            foreach (var member in members)
            {
                var couple = member.Competitor as Couple;
                if (couple != null)
                {
                    // The accreditation is looked up through the competition event here, while the
                    // couple and synchronized team records use the competition setting.
                    var accreditationId = couple.GetAccreditation(_competitionEvent)?.AccreditationId;
                    // Number comes from the last two characters of the accreditation id, and
                    // RegisteredEvent points at the member's short or free segment, or is null.
                    var teamOfTeamsComposition = new teamofteamscompositionType
                    {
                        Code = accreditationId,
                        Composition = TeamOfTeamAthleteResult.GetTeamMember(couple, _competitionEvent),
                        Name = PrintNamesGenerator.GetNameLongFrom(couple),
                        Gender = GenderNames.GetEventGender(EventGender.Mixed),
                        Number = GetNumber(accreditationId),
                        NumberSpecified = false,
                        Bib = null,
                        RegisteredEvent = GetRegisteredEventTypeForTeam(member)
                    };
                    teamOfTeamsCompositionTypes.Add(teamOfTeamsComposition);
                }
            }
            return teamOfTeamsCompositionTypes.ToArray();
        }

        private teamType CreateCoupleType(Couple couple, ModificationIndicatorType modificationIndicator)
        {
            // A couple without an accreditation gets a null Code and falls back to Active status.
            var couppleAccreditation = couple.GetAccreditation(_competitionEvent.CompetitionSetting);
            // Number is taken from a second accreditation lookup and is only parsed for
            // 17-character ids. With NumberSpecified false, the number is marked as not specified.
            var teamType = new teamType
            {
                Current = true,
                CurrentSpecified = false,
                Code = couppleAccreditation?.AccreditationId,
                Gender = GenderNames.GetEventGender(EventGender.Mixed),
                Name = PrintNamesGenerator.GetNameLongFrom(couple),
                ShortName = PrintNamesGenerator.GetNameShortFrom(couple),
                TVTeamName = TelevisionNamesGenerator.GetTeamNameFrom(couple),
                TeamType = "CPLW",
                Number = GetNumberFromAccreditationId(couple.GetAccreditation(_competitionEvent.CompetitionSetting)?.AccreditationId),
                NumberSpecified = false,
                Organisation = couple.GetNocCode(),
                Composition = Composition.GetTeamMember(couple, _competitionEvent),
                TeamOfficials = TeamOfficials.GeTeamOfficials(couple, _competitionEvent.CompetitionSetting),
                Discipline = new registeredDisciplineType
                {
                    Code = ResultSystemCode.GetFrom(_competitionEvent, Infrastructure.Common.Level.Discipline),
                    IFId = !string.IsNullOrEmpty(couple.FederationId) ? couple.FederationId : null
                },
                Status = (couppleAccreditation?.AccreditationStatus ?? AccreditationStatus.Active).GetParticipantStatus(),
            };

            // Non-update messages end here, and ModificationIndicatorSpecified stays false.
            if (_odfMessageParameter.MessageType != documentTypeType.DT_PARTIC_TEAMS_UPDATE)
                return teamType;

            string modificationIndicatorString = couple.ModificationIndicator;
            // With IsParticAll, the caller's indicator replaces the couple's own stored string.
            if (_odfMessageParameter.IsParticAll)
            {
                modificationIndicatorString = modificationIndicator.ToString();
            }
            modificationIndicatorType modifcation;
            // If the string does not parse, for example when it is empty, the record is returned
            // without a modification indicator.
            if (!Enum.TryParse(modificationIndicatorString, out modifcation))
                return teamType;
            teamType.ModificationIndicator = modifcation;
            teamType.ModificationIndicatorSpecified = true;

            return teamType;
        }

        /// <summary>
        /// Every registered event gets the category's event code. EventEntry information is added
        /// only for team messages and only when a competitor is given.
        /// </summary>
        private registeredEventType CreateRegisteredEventType(Competitor competitor, Category category, int order)
        {
            var registeredEvent = new registeredEventType
            {
                Event = ResultSystemCode.GetFrom(category, Infrastructure.Common.Level.Event),
                Class = "ODF_EXTENDED",
                Bib = null
            };

            if (_odfMessageParameter.MessageType == documentTypeType.DT_PARTIC_TEAMS ||
                _odfMessageParameter.MessageType == documentTypeType.DT_PARTIC_TEAMS_UPDATE)
            {
                if (competitor != null)
                {
                    registeredEvent.EventEntry = EventEntry.GetEntryInformation(competitor, category, order);
                }
            }
            return registeredEvent;
        }

        /// <summary>
        /// Lists the Single members of a team as athletes. They are numbered 1, 2, 3 in the order
        /// the members are enumerated.
        /// </summary>
        private teamAthletecompositionType[] CreateSingleAthletes(IEnumerable<TeamMember> members)
        {
            var teamAthletecompositionTypes = new List<teamAthletecompositionType>();
            foreach (var teamSingle in members.Select(member => member.Competitor))
            {
                // only Single Athletes of the given team
                if (NHibernateUtil.GetClass(teamSingle) == typeof(Infrastructure.DomainModel.Athletes.Single))
                {
                    var accreditation = teamSingle.GetAccreditation(_competitionEvent);
                    teamAthletecompositionTypes.Add(new teamAthletecompositionType
                    {
                        Code = accreditation?.AccreditationId,
                        Order = teamAthletecompositionTypes.Count + 1,
                        OrderSpecified = true
                    });
                }
            }
            return teamAthletecompositionTypes.ToArray();
        }

        private void CreateSynchronizedTeams(CompetitionSetting competitionSetting)
        {
            // Rebuilds the synchronized team key set before registrations are added.
            SelectAccreditedSynchronizedTeams();

            // Synchronized skating categories are gathered from all of the setting's categories,
            // not from one competition.
            var synchronizedTeamCategories = competitionSetting.GetAllCategories().Where(x => x.Type == Category.Types.SynchronizedSkating);
            var seasonBestRankingCalc = SeasonBestRankingCalcFactory.Create();
            foreach (var category in synchronizedTeamCategories)
            {
                // all entries linked to synchronizedTeamEntries are considered
                var allEntries = category
                    .Entries
                    .Where(x => x.Status != EntryStatus.Inactive)
                    .ToList();
                var synchronizedTeamEntries = allEntries
                    .Where(entry => entry.Competitor is SynchronizedTeam)
                    .Select(entry => entry.Competitor as SynchronizedTeam).ToList();
                // The ranks are calculated even when the category has no synchronized team
                // entries, and they replace the cache for each category.
                OdfCache.SeasonBestRanks = seasonBestRankingCalc.Calculate(synchronizedTeamEntries);

                // order by world rank, country, ISUName
                var orderedTeams = synchronizedTeamEntries
                    .OrderBy(synchronizedTeam => synchronizedTeam?.Statistic?.GetWorldRank(category.Level) > 0 ? synchronizedTeam.Statistic.GetWorldRank(category.Level) : int.MaxValue)
                    // only useful for S-U-category (new orderedTeams with SeasonBestRank)
                    .ThenBy(synchronizedTeam => synchronizedTeam.GetNocSortCode())
                    // only useful for S-U-category (new orderedTeams with SeasonBestRank)
                    .ThenBy(synchronizedTeam => synchronizedTeam.GetName());
                var order = 1;
                foreach (var orderedTeam in orderedTeams)
                {
                    // Teams outside the selected key set are numbered but not registered, so
                    // numbering can have gaps in a partial update.
                    AddRegisteredEventSynchronizedTeam(orderedTeam, category, order++);
                }
            }
            SeasonBestRankingCalcFactory.Dispose(seasonBestRankingCalc);
        }

        /// <summary>
        /// A synchronized team record has a fixed Number of 1 and the type CUSTOM. Unlike couples,
        /// it has no Composition or TeamOfficials.
        /// </summary>
        private teamType CreateSynchronizedTeamType(SynchronizedTeam synchronizedTeam, ModificationIndicatorType modificationIndicator)
        {
            var synchronizedTeamAccreditation = synchronizedTeam.GetAccreditation(_competitionEvent.CompetitionSetting);
            var teamType = new teamType
            {
                Current = true,
                CurrentSpecified = false,
                Code = synchronizedTeam.GetAccreditation(_competitionEvent.CompetitionSetting)?.AccreditationId,
                Gender = GenderNames.GetEventGender(EventGender.Mixed),
                Name = PrintNamesGenerator.GetNameLongFrom(synchronizedTeam),
                ShortName = PrintNamesGenerator.GetNameShortFrom(synchronizedTeam),
                TVTeamName = TelevisionNamesGenerator.GetTeamNameFrom(synchronizedTeam),
                TeamType = "CUSTOM",
                Number = 1,
                NumberSpecified = false,
                Organisation = synchronizedTeam.GetNocCode(),
                Discipline = new registeredDisciplineType
                {
                    Code = ResultSystemCode.GetFrom(_competitionEvent, Infrastructure.Common.Level.Discipline),
                    IFId = !string.IsNullOrEmpty(synchronizedTeam.FederationId) ? synchronizedTeam.FederationId : null
                },
                Status = (synchronizedTeamAccreditation?.AccreditationStatus ?? AccreditationStatus.Active).GetParticipantStatus(),
            };


            // Non-update messages end here, and no modification indicator is set.
            if (_odfMessageParameter.MessageType != documentTypeType.DT_PARTIC_TEAMS_UPDATE)
                return teamType;

            string modificationIndicatorString = synchronizedTeam.ModificationIndicator;
            if (_odfMessageParameter.IsParticAll)
            {
                modificationIndicatorString = modificationIndicator.ToString();
            }
            modificationIndicatorType modifcation;
            if (!Enum.TryParse(modificationIndicatorString, out modifcation))
                return teamType;
            teamType.ModificationIndicator = modifcation;
            teamType.ModificationIndicatorSpecified = true;

            return teamType;
        }

        /// <summary>
        /// Builds an ORG team record from one team accreditation. Couple members become nested
        /// teams and single members become athletes.
        /// </summary>
        private teamType CreateTeam(KeyValuePair<Team, Accreditation> accreditation, ModificationIndicatorType modificationIndicator)
        {
            var team = new teamType();
            team.Code = accreditation.Value.AccreditationId;
            team.Composition = new teamcompositionType
            {
                Team = CreateCouplesForTeams(accreditation.Key.Members.Values),
                Athlete = CreateSingleAthletes(accreditation.Key.Members.Values.ToList()),
                Class = "ODF_EXTENDED"
            };
            team.Discipline = new registeredDisciplineType
            {
                Code = ResultSystemCode.GetFrom(_competitionEvent, Infrastructure.Common.Level.Discipline),
                RegisteredEvent = new[]{ new registeredEventType
                {
                    // The team carries one registered event, coded from the last segment of the
                    // team competition. If there is no team competition, null is passed to
                    // GetFrom.
                    Event = ResultSystemCode.GetFrom(_competitionEvent.CompetitionSetting.GetTeamCompetition()?.GetLastSegmentOfCompetition(), Infrastructure.Common.Level.Event),
                    Class = "ODF_EXTENDED"
                } }
            };
            team.Number = 1;
            team.NumberSpecified = false;
            team.Current = true;
            team.CurrentSpecified = false;
            team.Gender = GenderNames.GetEventGender(EventGender.Mixed);
            team.Organisation = accreditation.Key.GetNocCode();
            team.Name = PrintNamesGenerator.GetNameLongFrom(accreditation.Key);
            team.ShortName = PrintNamesGenerator.GetNameShortFrom(accreditation.Key);
            team.TVTeamName = TelevisionNamesGenerator.GetTeamNameFrom(accreditation.Key);
            team.TeamType = "ORG";
            // A missing accreditation status falls back to Active before it is mapped to a
            // participant status.
            team.Status = (accreditation.Value?.AccreditationStatus ?? AccreditationStatus.Active).GetParticipantStatus();

            if (_odfMessageParameter.MessageType != documentTypeType.DT_PARTIC_TEAMS_UPDATE)
                return team;

            // The indicator logic matches the couple records. IsParticAll substitutes the caller's
            // value, and an unparsable string leaves the indicator unspecified.
            string modificationIndicatorString = accreditation.Key.ModificationIndicator;
            if (_odfMessageParameter.IsParticAll)
            {
                modificationIndicatorString = modificationIndicator.ToString();
            }
            modificationIndicatorType modifcation;
            if (!Enum.TryParse(modificationIndicatorString, out modifcation))
                return team;
            team.ModificationIndicator = modifcation;
            team.ModificationIndicatorSpecified = true;

            return team;
        }

        /// <summary>
        /// The output order is couples, then team accreditations, then synchronized teams.
        /// </summary>
        private IList<teamType> CreateTeamTypes(ModificationIndicatorType modificationIndicator)
        {
            var teamTypes = new List<teamType>();
            AddCouples(teamTypes, modificationIndicator);
            AddTeams(teamTypes, modificationIndicator);
            AddSynchronizedTeams(teamTypes, modificationIndicator);
            
            return teamTypes;
        }

        /// <summary>
        /// Parses the last two characters of the id. For example, "ABC07" gives 7. A null or
        /// one-character id, or a suffix that is not numeric, gives 1.
        /// </summary>
        private static int GetNumber(string accreditationId)
        {
            var number = 1;
            if (accreditationId == null || accreditationId.Length < 2)
                return number;
            if (!int.TryParse(accreditationId.Substring(accreditationId.Length - 2), out number))
            {
                return 1;
            }
            return number;
        }

        /// <summary>
        /// Only a 17-character id is parsed, using the two characters at index 15. In the example
        /// below this yields "21", so 21. When parsing fails, TryParse sets the number to 0, and
        /// other lengths give 1.
        /// </summary>
        private static int GetNumberFromAccreditationId(string accreditationId)
        { 
            var number = 1;
            //e.g. GER S CO DE15 021
            if (accreditationId?.Length == 17)
                int.TryParse(accreditationId.Substring(15, 2), out number);
            return number;
        }

        /// <summary>
        /// Finds the team competition category matching the member's participation type. A member
        /// in qualification takes its first short segment, and any other member takes its first
        /// free segment. The result is null when there is no team competition, category or segment.
        /// </summary>
        private registeredEventType GetRegisteredEventTypeForTeam(TeamMember teamMember)
        {
            bool isShort = teamMember.IsInQualification;
            var segment = _competitionEvent.CompetitionSetting.GetTeamCompetition()?.Categories
                .FirstOrDefault(category => category.Type == teamMember.ParticipationType)?.Segments
                .FirstOrDefault(segment1 => isShort ? segment1.IsShortSegment() : segment1.IsFreeSegment());

            if (segment == null)
                return null;

            var code = ResultSystemCode.GetFrom(segment, Infrastructure.Common.Level.Segment);
            // The segment code is padded on the right with '-' to 34 characters, and longer codes
            // are left unchanged.
            return new registeredEventType
            {
                Event = code.PadRight(34,'-'),
                Class = "ODF_EXTENDED",
                Bib = null
            };
        }

        /// <summary>
        /// In a partial update, only couples with a non-empty ModificationIndicator become keys.
        /// Otherwise every accredited couple does, each with an empty event list.
        /// </summary>
        private void SelectAccreditedCouples()
        {
            var accredited = _competitionEvent.CompetitionSetting.CoupleAccreditations.Select(x => x.Key).ToList();
            if (_odfMessageParameter.MessageType == documentTypeType.DT_PARTIC_TEAMS_UPDATE &&
                !_odfMessageParameter.IsParticAll)
            {
                _coupleEventDictionary = accredited.Where(x => !string.IsNullOrEmpty(x.ModificationIndicator))
                    .ToDictionary(x => x, x => new List<registeredEventType>());
            }
            else
            {
                _coupleEventDictionary = accredited.ToDictionary(x => x, x => new List<registeredEventType>());
            }
        }

        /// <summary>
        /// Applies the same selection rule as SelectAccreditedCouples to the synchronized team
        /// accreditations.
        /// </summary>
        private void SelectAccreditedSynchronizedTeams()
        {
            var accredited = _competitionEvent.CompetitionSetting.SynchronizedTeamAccreditations.Select(x => x.Key).ToList();
            if (_odfMessageParameter.MessageType == documentTypeType.DT_PARTIC_TEAMS_UPDATE &&
                !_odfMessageParameter.IsParticAll)
            {
                _synchronizedTeamEventDictionary = accredited.Where(x => !string.IsNullOrEmpty(x.ModificationIndicator))
                    .ToDictionary(x => x, x => new List<registeredEventType>());
            }
            else
            {
                _synchronizedTeamEventDictionary = accredited.ToDictionary(x => x, x => new List<registeredEventType>());
            }
        }
    }
}
