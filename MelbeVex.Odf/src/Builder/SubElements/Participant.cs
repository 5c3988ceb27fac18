/*
 * Builds ODF participant records for the accredited persons of a competition event, each carrying
 * the registered events (categories) that person is entered in. CreateParticipantsFor first builds
 * a person-to-events dictionary from the accreditations. It then walks each category's non-removed
 * entries in three groups (singles, couples and team members), orders each group and adds a
 * registered event for every person found in the dictionary. Finally it turns each dictionary key
 * into a participantType. The message parameter decides which persons are selected, whether entry
 * details, export-only fields and modification indicators are written, and all injected services
 * must be set before the first call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.Common.Calculation;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.Odf.Builder.SubElements
{
    public class Participant : IParticipant
    {
        /// <summary>
        /// Holds the message type and the IsForExport and IsParticAll flags that drive choices
        /// across the class.
        /// </summary>
        private readonly OdfMessageParameter _odfMessageParameter;

        /// <summary>
        /// Assigned at the start of each CreateParticipantsFor call, and read later by
        /// SelectAccreditedPersons and CreateParticipant.
        /// </summary>
        private CompetitionEvent _competitionEvent;

        /// <summary>
        /// Keys are the selected persons; each list collects registered events in the order they
        /// were added. Persons not among the keys never get events, and the dictionary is rebuilt
        /// on each call.
        /// </summary>
        private IDictionary<Person, List<registeredEventType>> _personCategoryDictionary;

        public IEventEntry EventEntry { get; set; }

        public IGenderShortNames GenderNames { get; set; }

        public IOdfCache OdfCache { get; set; }

        public IOdfDateTimeFormatter OdfDateTimeFormatter { get; set; }

        public IPrintNamesGenerator PrintNamesGenerator { get; set; }

        public IResultSystemCode ResultSystemCode { get; set; }

        public IScoreboardNamesGenerator ScoreboardNamesGenerator { get; set; }

        public ISeasonBestRankingCalcFactory SeasonBestRankingCalcFactory { get; set; }

        public ITelevisionNamesGenerator TvNamesGenerator { get; set; }

        /// <summary>
        /// The message type is set to DT_PARTIC, and IsForExport and IsParticAll keep their
        /// defaults.
        /// </summary>
        public Participant()
        {
            _odfMessageParameter = new OdfMessageParameter
            {
                MessageType = documentTypeType.DT_PARTIC
            };
        }

        /// <summary>
        /// The given parameter object is kept as is, so its message type and flags govern selection
        /// and output.
        /// </summary>
        public Participant(OdfMessageParameter odfMessageParameter)
        {
            _odfMessageParameter = odfMessageParameter;
        }

        /// <summary>
        /// The modificationIndicator argument only matters for DT_PARTIC_UPDATE messages with
        /// IsParticAll set, where it replaces each person's own indicator.
        /// </summary>
        public IList<participantType> CreateParticipantsFor(CompetitionEvent competitionEvent, ModificationIndicatorType modificationIndicator = ModificationIndicatorType.U)
        {
            _competitionEvent = competitionEvent;
            // This must run before the category loop, because AddRegisteredEvent drops any person
            // missing from the dictionary.
            SelectAccreditedPersons();

            var categories = _competitionEvent.CompetitionSetting.GetAllCategories();

            var seasonBestRankingCalc = SeasonBestRankingCalcFactory.Create();

            foreach (var category in categories)
            {
                // Removed entries are excluded from all three groups below.
                var entries = category.Entries.Where(x => x.Status != EntryStatus.Removed).ToList();

                var singles = entries.Where(entry => entry.Competitor is Single).Select(entry => entry.Competitor as Single).ToList();
                if (singles.Count > 0)
                {
                    // The shared cache is overwritten per group, so it holds season-best ranks
                    // only for the group whose events are being built right now.
                    OdfCache.SeasonBestRanks = seasonBestRankingCalc.Calculate(singles);

                    // A missing, zero or negative world rank is mapped to int.MaxValue so unranked
                    // competitors go last. For example, ranks 3, 0 and 1 order as 1, 3, then the
                    // unranked one, with ties broken by NOC sort code and then name.
                    var orderedSingles = singles
                        .OrderBy(single => (single?.Statistic?.GetWorldRank(category.Level) ?? 0) <= 0 ? int.MaxValue : single?.Statistic?.GetWorldRank(category.Level))
                        .ThenBy(single => single.GetNocSortCode())
                        .ThenBy(single => single.GetName());

                    // The order is a 1-based position within this group of this category, and it
                    // restarts for each group.
                    var order = 1;
                    foreach (var single in orderedSingles)
                    {
                        AddRegisteredEventSingle(single, category, order++);
                    }
                }

                var couples = entries.Where(entry => entry.Competitor is Couple).Select(entry => entry.Competitor as Couple).ToList();
                if (couples.Count > 0)
                {
                    OdfCache.SeasonBestRanks = seasonBestRankingCalc.Calculate(couples);

                    var orderedCouples = couples.OrderBy(couple => (couple?.Statistic?.GetWorldRank(category.Level) ?? 0) <= 0 ? int.MaxValue : couple?.Statistic?.GetWorldRank(category.Level))
                        .ThenBy(couple => couple.GetNocSortCode())
                        .ThenBy(couple => couple.GetName());

                    var order = 1;
                    foreach (var couple in orderedCouples)
                    {
                        // Both partners get the same order number and the couple as competitor.
                        // CreateRegisteredEventType then adds no entry details for a Couple.
                        AddRegisteredEventCoupleMembers(couple, category, order++);
                    }
                }

                // Members of all teams in the category are flattened into one list, chosen by
                // category.Type, so ranking and order apply per member rather than per team.
                var members = entries.Where(entry => entry.Competitor is Team).Select(entry => entry.Competitor as Team).SelectMany(team => team?.GetTeamMembers(category.Type)).Select(member => member.Competitor).ToList();
                if (members.Count > 0)
                {
                    OdfCache.SeasonBestRanks = seasonBestRankingCalc.Calculate(members);

                    var orderedMembers = members.OrderBy(competitor => (competitor?.Statistic?.GetWorldRank(category.Level) ?? 0) <= 0 ? int.MaxValue : competitor?.Statistic?.GetWorldRank(category.Level))
                        .ThenBy(competitor => competitor.GetNocSortCode())
                        .ThenBy(competitor => competitor.GetName());

                    var order = 1;
                    foreach (var competitor in orderedMembers)
                    {
                        // A member that is neither Single nor Couple is skipped and does not use
                        // up an order number.
                        switch (competitor)
                        {
                            case Single single:
                                AddRegisteredEventSingle(single, category, order++);
                                break;
                            case Couple couple:
                                // Couples inside teams are passed with a null competitor, so their
                                // registered events carry no entry details.
                                AddRegisteredEventCoupleMembersTeamEvent(couple, category, order++);
                                break;
                        }
                    }
                }
            }

            // The calculator is handed back to the factory only after every category is processed.
            SeasonBestRankingCalcFactory.Dispose(seasonBestRankingCalc);

            return AddEventsToPerson(modificationIndicator);
        }

        /// <summary>
        /// One participant is produced per dictionary key, including persons with no events, who
        /// get an empty RegisteredEvent array.
        /// </summary>
        private IList<participantType> AddEventsToPerson(ModificationIndicatorType modificationIndicator)
        {
            var participants = new List<participantType>();
            foreach (var person in _personCategoryDictionary.Keys)
            {
                var participant = CreateParticipant(person, modificationIndicator);
                participant.Discipline.RegisteredEvent = _personCategoryDictionary[person].ToArray();
                participants.Add(participant);
            }

            return participants;
        }

        /// <summary>
        /// Persons outside the selected set are ignored without error.
        /// </summary>
        private void AddRegisteredEvent(Person person, Competitor competitor, Category category, int order)
        {
            if (!_personCategoryDictionary.ContainsKey(person))
            {
                return;
            }

            _personCategoryDictionary[person].Add(CreateRegisteredEventType(competitor, category, order));
        }

        private void AddRegisteredEventCoupleMembers(Couple couple, Category category, int order)
        {
            if (couple.Man != null)
            {
                AddRegisteredEvent(couple.Man, couple, category, order);
            }

            if (couple.Lady != null)
            {
                AddRegisteredEvent(couple.Lady, couple, category, order);
            }
        }

        /// <summary>
        /// Unlike AddRegisteredEventCoupleMembers, this passes null as the competitor, so no
        /// EventEntry is attached for either partner.
        /// </summary>
        private void AddRegisteredEventCoupleMembersTeamEvent(Couple couple, Category category, int order)
        {
            if (couple.Man != null)
            {
                AddRegisteredEvent(couple.Man, null, category, order);
            }

            if (couple.Lady != null)
            {
                AddRegisteredEvent(couple.Lady, null, category, order);
            }
        }

        private void AddRegisteredEventSingle(Single single, Category category, int order)
        {
            var person = single.Person;
            AddRegisteredEvent(person, single, category, order);
        }

        /// <summary>
        /// Fills identity, name variants and discipline data from the person and the injected
        /// generators, then adds universiade, solidarity, export and modification-indicator data as
        /// conditions allow.
        /// </summary>
        private participantType CreateParticipant(Person person, ModificationIndicatorType modificationIndicator)
        {
            // This is null when the person has no accreditation for this competition setting.
            var functionId = person.GetAccreditation(_competitionEvent.CompetitionSetting)?.MainFunctionId;

            string odfDate = null;
            // A missing birth date leaves BirthDate null instead of formatting a default date.
            if (person.BirthDate != null)
            {
                odfDate = OdfDateTimeFormatter.GetOdfDate(person.BirthDate.GetValueOrDefault());
            }

            var accreditation = person.GetAccreditation(_competitionEvent.CompetitionSetting);

            var nameLong = ScoreboardNamesGenerator.GetNameLongFrom(person);
            var nameMedium = ScoreboardNamesGenerator.GetNameMediumFrom(person);
            var nameShort = ScoreboardNamesGenerator.GetNameShortFrom(person);

            // Without an accreditation, Code and Parent are null and Status falls back to the
            // status for AccreditationStatus.R. Empty local names, PSCB names and federation ids
            // become null.
            var participantObject = new participantType
            {
                Code = accreditation?.AccreditationId,
                Parent = accreditation?.AccreditationId,
                Status = accreditation?.AccreditationStatus.GetParticipantStatus() ?? AccreditationStatus.R.GetParticipantStatus(),
                Nationality = person.Nationality,
                Organisation = person.Nation?.NocCode,
                BirthDate = odfDate,
                FamilyName = person.LastName,
                GivenName = person.FirstName,
                LocalFamilyName = string.IsNullOrEmpty(person.LastName2) ? null : person.LastName2,
                LocalGivenName = string.IsNullOrEmpty(person.FirstName2) ? null : person.FirstName2,
                PassportFamilyName = person.PassportFamilyName,
                PassportGivenName = person.PassportGivenName,
                Gender = GenderNames.GetPersonGender(person.Gender),
                TVInitialName = TvNamesGenerator.GetNameShortFrom(person),
                TVName = TvNamesGenerator.GetNameLongFrom(person),
                TVFamilyName = TvNamesGenerator.GetFamilyNameFrom(person),
                PrintInitialName = PrintNamesGenerator.GetNameShortFrom(person),
                PrintName = PrintNamesGenerator.GetNameLongFrom(person),
                PSCBLongName = string.IsNullOrEmpty(nameLong) ? null : nameLong, 
                PSCBName = string.IsNullOrEmpty(nameMedium) ? null : nameMedium, 
                PSCBShortName = string.IsNullOrEmpty(nameShort) ? null : nameShort,
                MainFunctionId = functionId,
                Discipline = new registeredDisciplineType
                {
                    Code = ResultSystemCode.GetFrom(_competitionEvent),
                    IFId = !string.IsNullOrEmpty(person.FederationId) ? person.FederationId : null
                },
                Height = null
            };

            // UniversityGames
            if (_competitionEvent.CompetitionSetting.CompetitionType == CompetitionType.WinterUniversiade)
            {
                // University data is attached only for the WinterUniversiade competition type.
                participantObject.Discipline.DisciplineEntry = GetDisciplineEntries(person);
            }

            // OlympicGames
            if (person.OlympicSolidarity)
            {
                // The flag is written only when true and otherwise stays unset.
                participantObject.OlympicSolidarity = "Y";
            }

            // Places and countries of birth and residence are written only for export messages.
            if (_odfMessageParameter.IsForExport)
            {
                participantObject.PlaceofBirth = person.PlaceOfBirth;
                participantObject.PlaceofResidence = person.CityState;
                participantObject.CountryofBirth = person.CountryOfBirth;
                participantObject.CountryofResidence = person.CountryOfResidence;
            }

            // Only DT_PARTIC_UPDATE messages go on to set a modification indicator; all other
            // types return here.
            if (_odfMessageParameter.MessageType != documentTypeType.DT_PARTIC_UPDATE)
            {
                return participantObject;
            }

            var personModificationIndicator = person.ModificationIndicator;
            // With IsParticAll, the argument's enum name replaces the person's own value; for
            // example, the default U gives "U".
            if (_odfMessageParameter.IsParticAll)
            {
                personModificationIndicator = modificationIndicator.ToString();
            }

            // A null, empty or unrecognised indicator string fails to parse, and the participant
            // is returned without any indicator.
            if (!Enum.TryParse(personModificationIndicator, out modificationIndicatorType extendedModificationIndicator))
            {
                return participantObject;
            }

            participantObject.ModificationIndicator = extendedModificationIndicator;
            // The Specified flag must be true, or XmlSerializer omits ModificationIndicator from
            // the output.
            participantObject.ModificationIndicatorSpecified = true;

            return participantObject;
        }

        /// <summary>
        /// Every registered event gets the category's result system code and the ODF_EXTENDED
        /// class, with Bib left null.
        /// </summary>
        private registeredEventType CreateRegisteredEventType(Competitor competitor, Category category, int order)
        {
            var registeredEvent = new registeredEventType
            {
                Event = ResultSystemCode.GetFrom(category), 
                Class = "ODF_EXTENDED", 
                Bib = null
            };

            // Entry details are added only for DT_PARTIC and DT_PARTIC_UPDATE messages, and only
            // for a non-null competitor that is not a Couple, meaning singles and team singles.
            if (_odfMessageParameter.MessageType == documentTypeType.DT_PARTIC || _odfMessageParameter.MessageType == documentTypeType.DT_PARTIC_UPDATE)
            {
                if (competitor != null && competitor is not Couple)
                {
                    registeredEvent.EventEntry = EventEntry.GetEntryInformation(competitor, category, order);
                }
            }

            return registeredEvent;
        }

        /// <summary>
        /// Returns null when the person has no Single or the Single has no University. Otherwise it
        /// returns six UNIVERSITY entries, where NOC is null if the university has no nation.
        /// </summary>
        private static extendedDataType[] GetDisciplineEntries(Person person)
        {
            if (person.Single?.University == null)
            {
                return null;
            }

            return new List<extendedDataType>
            {
                new extendedDataType("UNIVERSITY", "LONGNAME",  person.Single.University.Name),
                new extendedDataType("UNIVERSITY", "NAME",      person.Single.University.Name),
                new extendedDataType("UNIVERSITY", "SHORTNAME", person.Single.University.ShortName),
                new extendedDataType("UNIVERSITY", "COUNTRY",   person.Single.University.Country),
                new extendedDataType("UNIVERSITY", "NOC",       person.Single.University.Nation?.NocCode),
                new extendedDataType("UNIVERSITY", "CITY",      person.Single.University.City)
            }.ToArray();
        }

        /// <summary>
        /// Replaces the dictionary with fresh, empty event lists for the persons selected from the
        /// competition's accreditations.
        /// </summary>
        private void SelectAccreditedPersons()
        {
            var persons = _competitionEvent.CompetitionSetting.PersonAccreditations.Select(x => x.Key).ToList();

            // A partial update keeps only persons whose ModificationIndicator is non-empty, so
            // unchanged persons produce no participant.
            if (_odfMessageParameter.MessageType == documentTypeType.DT_PARTIC_UPDATE && !_odfMessageParameter.IsParticAll)
            {
                _personCategoryDictionary = persons.Where(x => !string.IsNullOrEmpty(x.ModificationIndicator)).ToDictionary(x => x, x => new List<registeredEventType>());
            }
            else
            {
                _personCategoryDictionary = persons.ToDictionary(x => x, x => new List<registeredEventType>());
            }
        }
    }
}
