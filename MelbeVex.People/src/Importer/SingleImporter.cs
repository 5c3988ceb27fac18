/*
 * Imports skaters, officials and their single-skater data from an XML document into the database,
 * using one NHibernate session and one transaction. Import picks a path by whether the document
 * contains an ISUCalcFS element. That path only writes people and their accreditations against the
 * competition flagged as current. The other path needs a figure skating document code and a
 * matching competition event, then runs update steps chosen by the ImportInformation mode. Each
 * incoming person is matched to a stored record by accreditation id, federation id or name before
 * being merged or created, and every single-skater step except the university step skips people
 * whose category is not a single-skater type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;
using NHibernate;
using ServiceContracts.Athletes;

#pragma warning disable 1591  // Missing XML comment for publically visible type or member

namespace MelbeVex.People.Importer
{
    public class SingleImporter : CompetitorImporterBase, ISingleImporter
    {
        /// <summary>
        /// Parser for the extra category entries read in the second loop of
        /// ImportFromInitialDownload; in this class its results only ever add category entries.
        /// </summary>
        public IEntriesSinglesFromInitialDownload EntriesSinglesFromInitialDownload { get; set; }

        /// <summary>
        /// Parser for the people list of a non-ISUCalcFS document; it receives the competition
        /// event as well as the document.
        /// </summary>
        public IPeopleFromInitialDownload PeopleFromInitialDownload { get; set; }

        /// <summary>
        /// Parser for people in ISUCalcFS documents; callers wrap its results with a null category
        /// type.
        /// </summary>
        public IPeopleFromIsuCalc PeopleFromIsuCalcFs { get; set; }

        public void Import(string xml, ImportInformation importInformation)
        {
            using (ISession session = SessionManager.GetSession())
            {
                using (ITransaction transaction = session.BeginTransaction())
                {
                    // The whole string is parsed before either path runs, so malformed XML throws
                    // before any import step.
                    XDocument document = XDocument.Parse(xml);

                    // Any ISUCalcFS element anywhere in the document selects this path, not only
                    // one at the root.
                    if (document.Descendants("ISUCalcFS").Any())
                    {
                        ImportFromIsuCalcFs(document, session);
                    }
                    else
                    {
                        ImportFromInitialDownload(document, importInformation, session);
                    }

                    // Commit is reached only when the chosen path returns normally; an exception
                    // from parsing, a lookup or the argument checks in ImportFromInitialDownload
                    // skips it.
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Writes coaches onto the person's Single; a non-single category, a null or empty coach
        /// string, or a null person skips it.
        /// </summary>
        private void AddCoaches(Person person, ImportInformationBase importInformation, bool updateAlways, ISession session)
        {
            if (CheckCategoryType(importInformation.CategoryType))
            {
                return;
            }

            if (string.IsNullOrEmpty(importInformation.Coaches))
            {
                return;
            }
            
            if (person == null)
            {
                return;
            }

            // UpdateCoaches receives person.Single, which is still null for someone never imported
            // as a single skater, so CreateSingle has to run first.
            CreateSingle(person, session);
            UpdateCoaches(person.Single, importInformation, updateAlways, session);
        }

        /// <summary>
        /// Adds an entry in the event's category; used both for the main category from the people
        /// list and for extra categories from the entries list.
        /// </summary>
        private void AddEntryToCategory(Person person, CompetitionEvent competitionEvent, ImportInformationBase importInformation, ISession session)
        {
            if (CheckCategoryType(importInformation.CategoryType))
            {
                return;
            }
            
            if (person == null)
            {
                return;
            }

            CreateSingle(person, session);
            EntryToCategory(person.Single, competitionEvent, importInformation, session);
        }

        private void AddMusicAndRhythms(Person person, ImportInformationBase importInformation, bool updateAlways, ISession session)
        {
            if (CheckCategoryType(importInformation.CategoryType))
            {
                return;
            }

            // Proceeds when at least one of the short or free music values is present.
            if (importInformation.MusicShort == null && importInformation.MusicFree == null)
            {
                return;
            }

            if (person == null)
            {
                return;
            }

            CreateSingle(person, session);
            UpdateMusicAndRhythms(person.Single, importInformation, updateAlways, session);
        }

        /// <summary>
        /// Registers the person as an official of this competition, using the main function of
        /// their accreditation for it.
        /// </summary>
        private static void AddPersonToEventOfficials(Person person, CompetitionSetting competition, ImportInformationBase importInformation)
        {
            // Only the accreditation for this competition is looked at; without a current
            // competition there is none.
            Accreditation accreditation = competition == null ? null : person?.GetAccreditation(competition);
            // A person with no accreditation for this competition, or one whose accreditation has
            // no main function, is not an official.
            if (accreditation?.MainFunctionId == null)
            {
                return;
            }

            // The starting value Judge only feeds the enum check in TryGetOfficialFunction; the
            // result comes from the function id.
            OfficialFunction officialFunction = OfficialFunction.Judge;
            if (!TryGetOfficialFunction(accreditation.MainFunctionId, ref officialFunction))
            {
                return;
            }

            // Substitutes are not registered, even when their function is known.
            if (importInformation.IsSubstitute)
            {
                return;
            }

            // A person is kept at most once per function: re-importing the same function adds
            // nothing, while a different function adds another row.
            if (
                competition.Officials.FirstOrDefault(
                    inCompetition => inCompetition.Function == officialFunction && Equals(inCompetition.Person, person)) != null)
            {
                return;
            }

            OfficialInCompetition officialInCompetition = new OfficialInCompetition
                                                                { Person = person, Function = officialFunction, CompetitionSetting = competition };

            competition.Officials.Add(officialInCompetition);
        }

        private void AddPlannedElements(Person person, ImportInformationBase importInformation, bool updateAlways, ISession session)
        {
            if (CheckCategoryType(importInformation.CategoryType))
            {
                return;
            }

            // A null list compares as false against zero, so this returns only when both lists
            // exist and are empty; if either list is null the update still runs.
            if (importInformation.PlannedElementsShort?.Count <= 0)
            {
                if (importInformation.PlannedElementsFree?.Count <= 0)
                {
                    return;
                }
            }

            if (person == null)
            {
                return;
            }

            CreateSingle(person, session);
            UpdatePlannedElements(person.Single, importInformation, updateAlways, session);
        }

        /// <summary>
        /// Only the SkatingArchiveSeasonBest mode calls this; like AddStatistics it depends on
        /// importInformation.Statistic.
        /// </summary>
        private void AddSeasonBest(Person person, ImportInformationBase importInformation, ISession session)
        {
            if (CheckCategoryType(importInformation.CategoryType))
            {
                return;
            }

            if (importInformation.Statistic == null)
            {
                return;
            }

            if (person == null)
            {
                return;
            }

            CreateSingle(person, session);
            UpdateSeasonBest(person.Single, importInformation, session);
        }

        private void AddStatistics(Person person, ImportInformationBase importInformation, ISession session)
        {
            if (CheckCategoryType(importInformation.CategoryType))
            {
                return;
            }

            if (importInformation.Statistic == null)
            {
                return;
            }

            if (person == null)
            {
                return;
            }

            CreateSingle(person, session);
            UpdateStatistics(person.Single, importInformation, session);
        }

        /// <summary>
        /// Attaches university data to the person's Single; unlike the other single-skater steps it
        /// has no category type check.
        /// </summary>
        private void AddUniversityInformation(Person person, ImportInformationPerson importInformation, ISession session)
        {
            if (person == null)
            {
                return;
            }

            if (importInformation.University == null)
            {
                return;
            }
            
            CreateSingle(person, session);

            // The incoming University is pointed at the stored Single before it is mapped onto the
            // stored record.
            importInformation.University.Competitor = person.Single;
            string nocCode = importInformation.University.Nation?.NocCode;
            string nocLongName = importInformation.University.Nation?.LongName;
            // A University is created at most once per Single; later imports map new values onto
            // the existing one.
            if (person.Single.University == null)
            {
                person.Single.University = new University
                                                { Competitor = person.Single, Nation = NationToDatabase(nocCode, nocLongName, session) };
            }

            // AutoMapper copies the incoming values onto the existing stored object instead of
            // replacing it.
            Mapper.Map(importInformation.University, person.Single.University);
            session.SaveOrUpdate(person.Single.University);
        }

        /// <summary>
        /// Returns true when the category is not Men, Ladies or SoloIceDance, and callers treat
        /// true as "skip". A null category also gives true: Types.Ladies gives false and the step
        /// runs, while null gives true and the step returns.
        /// </summary>
        private static bool CheckCategoryType(Types? categoryType)
        {
            return categoryType != Types.Men &&
                   categoryType != Types.Ladies &&
                   categoryType != Types.SoloIceDance;
        }

        /// <summary>
        /// Accepts a document whose root DocumentCode contains FSK in any letter case; a missing
        /// root or attribute gives false, which makes ImportFromInitialDownload throw.
        /// </summary>
        private static bool CheckForFigureSkating(XDocument document)
        {
            string diseplineShortName = document.Root?.Attribute("DocumentCode")?.Value;
            if (diseplineShortName == null)
            {
                return false;
            }

            return diseplineShortName.ToUpper().Contains("FSK");
        }

        /// <summary>
        /// Creates and saves the Single at most once, so each caller can use person.Single right
        /// afterwards; a null person or an existing Single changes nothing.
        /// </summary>
        private static void CreateSingle(Person person, ISession session)
        {
            if (person == null)
            {
                return;
            }

            if (person.Single != null)
            {
                return;
            }

            person.Single = new MelbeVex.Infrastructure.DomainModel.Athletes.Single(person);
            session.SaveOrUpdate(person.Single);
        }

        /// <summary>
        /// Matches an incoming person to a stored one, preferring accreditation and federation ids
        /// over names.
        /// </summary>
        private static Person FindPerson(CompetitionSetting competitionSetting, ImportInformationPerson importInformation, ISession session)
        {
            // Only the first accreditation's id takes part in the lookup.
            string accreditationId = importInformation.Accreditations?.FirstOrDefault()?.AccreditationId;
            string federationId = importInformation.Person?.FederationId;
            if (string.IsNullOrEmpty(accreditationId) && string.IsNullOrEmpty(federationId))
            {
                // With neither id present, the name, plus the nation when one is given, is the
                // only key.
                return FindPersonByName(importInformation.Person, session);
            }

            // When the RemoveIsuFs form of the federation id equals the accreditation id, the
            // federation id lookup is used directly.
            if (!string.IsNullOrEmpty(federationId) && string.Equals(federationId.RemoveIsuFs(), accreditationId))
            {
                return FindPersonBy(federationId, session);
            }

            // Otherwise the accreditation id is searched only among accreditations for this
            // competition setting, with the federation id as a fallback that returns null when it
            // is empty.
            return session.QueryOver<Person>()
                          .JoinQueryOver(person => person.Accreditations[competitionSetting])
                          .Where(accreditation => accreditation.AccreditationId != null && accreditation.AccreditationId == accreditationId)
                          .SingleOrDefault() ?? FindPersonBy(federationId, session);
        }

        /// <summary>
        /// Tries the RemoveIsuFs form of the id first and the AddIsuFs form second, so a stored id
        /// in either form is found; an empty id returns null without querying.
        /// </summary>
        private static Person FindPersonBy(string federationId, ISession session)
        {
            if (string.IsNullOrEmpty(federationId))
            {
                return null;
            }

            Person person = session.QueryOver<Person>()
                                   .Where(p => p.FederationId != null && p.FederationId == federationId.RemoveIsuFs())
                                   .SingleOrDefault();

            return person ?? session.QueryOver<Person>()
                                     .Where(p => p.FederationId != null && p.FederationId == federationId.AddIsuFs())
                                     .SingleOrDefault();
        }

        private static Person FindPersonByName(Person personDto, ISession session)
        {
            // First and last names must match exactly; stored people with a null name never match.
            IQueryOver<Person, Person> query = session.QueryOver<Person>()
                                 .Where(person1 => person1.FirstName != null && 
                                                   person1.LastName != null &&
                                                   person1.FirstName == personDto.FirstName && 
                                                   person1.LastName == personDto.LastName);

            // When the incoming nation has a code, the nation must match as well; otherwise the
            // name alone decides.
            if (!string.IsNullOrEmpty(personDto.Nation?.NocCode))
            {
                return query.JoinQueryOver(person => person.Nation)
                            .Where(nation => nation.NocCode != null && nation.NocCode == personDto.Nation.NocCode)
                            .SingleOrDefault();
            }

            return query.SingleOrDefault();
        }

        /// <summary>
        /// Returns the competition setting flagged IsCurrent, or null when none is flagged.
        /// </summary>
        private static CompetitionSetting GetCurrentCompetitionSettings(ISession session)
        {
            return session.QueryOver<CompetitionSetting>()
                          .Where(compEvent => compEvent.IsCurrent)
                          .SingleOrDefault();
        }

        /// <summary>
        /// People from an ISUCalcFS document are wrapped with a null category type; any other
        /// document is parsed against the competition event, so its entries can carry a category.
        /// </summary>
        private IEnumerable<ImportInformationPerson> GetPeopleFromInitialDownload(CompetitionEvent competitionEvent, XDocument document)
        {
            IList<ImportInformationPerson> dtos;
            if (document.Descendants("ISUCalcFS").Any())
            {
                dtos = PeopleFromIsuCalcFs.Parse(document)
                                          .Select(dto => new ImportInformationPerson { Person = dto, CategoryType = null }).ToList();
            }
            else
            {
                dtos = PeopleFromInitialDownload.Parse(competitionEvent, document).ToList();
            }

            return dtos;
        }

        /// <summary>
        /// Wraps every parsed person with a null category type, so category-checked steps would
        /// skip them.
        /// </summary>
        private IEnumerable<ImportInformationPerson> GetPeopleFromIsuCalcFs(XDocument document)
        {
            return PeopleFromIsuCalcFs.Parse(document).Select(dto => new ImportInformationPerson { Person = dto, CategoryType = null }).ToList();
        }

        /// <summary>
        /// PersonCompetitor writes the person and runs every step; OnlyAddNewInformation runs the
        /// same steps. PlannedElements, Coaches, Music and Statistics each run only their own step.
        /// SkatingArchive runs every topic step but only for people already stored, and
        /// SkatingArchiveSeasonBest only sets season bests.
        /// </summary>
        private void ImportFromInitialDownload(XDocument document, ImportInformation importInformation, ISession session)
        {
            if (!CheckForFigureSkating(document))
            {
                throw new ArgumentException("Not for Figure Skating.");
            }

            // GetCompetition resolves the event from the document; when no event is found the
            // import stops with an exception.
            CompetitionEvent competitionEvent = GetCompetition(document, session);
            if (competitionEvent == null)
            {
                throw new ArgumentException("No competition found.");
            }

            CompetitionSetting competitionSetting = competitionEvent.CompetitionSetting;
           
            foreach (ImportInformationPerson importInformationPerson in GetPeopleFromInitialDownload(competitionEvent, document).ToList())
            {
                // Archive modes match by federation id only and never create people, so for an
                // unknown skater person stays null and every later step for that skater returns
                // early.
                Person person =
                    importInformation == ImportInformation.SkatingArchive ||
                    importInformation == ImportInformation.SkatingArchiveSeasonBest
                        ? FindPersonBy(importInformationPerson.Person?.FederationId, session)
                        : FindPerson(competitionSetting, importInformationPerson, session);

                // Only matched people are logged here; new ones are logged by PersonToDatabase.
                if (person != null)
                {
                    LoggingWrapper.Info("Import: Person Found: " + person.GetAccreditation(competitionSetting)?.AccreditationId + " " +
                                        person.FederationId + " " + person.GetName());
                }

                if (importInformation == ImportInformation.PersonCompetitor || importInformation == ImportInformation.OnlyAddNewInformation)
                {
                    // The returned person is the saved one, even when the lookup gave null, so the
                    // later steps in this iteration work on it.
                    person = PersonToDatabase(person, competitionSetting, importInformationPerson, session);
                    AddUniversityInformation(person, importInformationPerson, session);
                    AddEntryToCategory(person, competitionEvent, importInformationPerson, session); // per Default: Main Category means Entry
                }

                // OnlyAddNewInformation passes updateAlways as false, so data already stored is kept; the
                // other modes overwrite it.
                if (importInformation == ImportInformation.PlannedElements || importInformation == ImportInformation.PersonCompetitor ||
                    importInformation == ImportInformation.OnlyAddNewInformation || importInformation == ImportInformation.SkatingArchive)
                {
                    AddPlannedElements(person, importInformationPerson, importInformation != ImportInformation.OnlyAddNewInformation, session);
                }

                if (importInformation == ImportInformation.Coaches || importInformation == ImportInformation.PersonCompetitor ||
                    importInformation == ImportInformation.OnlyAddNewInformation || importInformation == ImportInformation.SkatingArchive)
                {
                    AddCoaches(person, importInformationPerson, importInformation != ImportInformation.OnlyAddNewInformation, session);
                }

                if (importInformation == ImportInformation.Music || importInformation == ImportInformation.PersonCompetitor ||
                    importInformation == ImportInformation.OnlyAddNewInformation || importInformation == ImportInformation.SkatingArchive)
                {
                    AddMusicAndRhythms(person, importInformationPerson, importInformation != ImportInformation.OnlyAddNewInformation, session);
                }

                if (importInformation == ImportInformation.Statistics || importInformation == ImportInformation.PersonCompetitor ||
                    importInformation == ImportInformation.OnlyAddNewInformation || importInformation == ImportInformation.SkatingArchive)
                {
                    // AddStatistics takes no updateAlways flag, so this step does not vary between
                    // modes.
                    AddStatistics(person, importInformationPerson, session);
                }

                if (importInformation == ImportInformation.SkatingArchiveSeasonBest)
                {
                    AddSeasonBest(person, importInformationPerson, session);
                }
            }

            // Second pass over extra category entries: no person is created here, so an entry for
            // a skater not already stored, or not created by the first pass, is skipped by
            // AddEntryToCategory.
            foreach (ImportInformationPerson importInformationPerson in EntriesSinglesFromInitialDownload.Parse(competitionEvent, document).ToList())
            {
                Person person = FindPerson(competitionSetting, importInformationPerson, session);

                if (person != null)
                {
                    LoggingWrapper.Info("Import: Entry Found: " + 
                            person.GetAccreditation(competitionSetting)?.AccreditationId + " " + person.FederationId + " " + person.GetName());
                }

                if (importInformation == ImportInformation.PersonCompetitor || importInformation == ImportInformation.OnlyAddNewInformation)
                {
                    AddEntryToCategory(person, competitionEvent, importInformationPerson, session); // additional Categories mean Entries
                }
            }
        }

        /// <summary>
        /// Writes each ISUCalcFS person against the current competition setting, with no
        /// category-based steps; if no setting is current, the officials step skips every person.
        /// </summary>
        private void ImportFromIsuCalcFs(XDocument document, ISession session)
        {
            IEnumerable<ImportInformationPerson> importInformations = GetPeopleFromIsuCalcFs(document);

            CompetitionSetting competitionSetting = GetCurrentCompetitionSettings(session);

            foreach (ImportInformationPerson importInformation in importInformations)
            {
                Person person = FindPerson(competitionSetting, importInformation, session);
                PersonToDatabase(person, competitionSetting, importInformation, session);
            }
        }

        /// <summary>
        /// Merges the incoming person into the stored one, or adopts the incoming object itself as
        /// the new entity. It then resolves nation and club, sets the accreditations for this
        /// competition and registers officials before saving.
        /// </summary>
        private Person PersonToDatabase(Person person, CompetitionSetting competitionSetting, ImportInformationPerson importInformationPerson, ISession session)
        {
            bool newPerson = false;
            if (person != null)
            {
                Mapper.Map(importInformationPerson.Person, person);
            }
            else
            {
                person = importInformationPerson.Person;
                newPerson = true;
            }

            string nocCode = importInformationPerson.Person?.Nation?.NocCode;
            string nocLongName = importInformationPerson.Person?.Nation?.LongName;
            // An empty nation code keeps the person's current nation instead of clearing it; the
            // club below follows the same rule, keyed on ShortName.
            if (!string.IsNullOrEmpty(nocCode))
            {
                person.Nation = NationToDatabase(nocCode, nocLongName, session);
            }

            string shortName = importInformationPerson.Club?.ShortName;
            string name = importInformationPerson.Club?.Name;
            string name2 = importInformationPerson.Club?.Name2;
            if (!string.IsNullOrEmpty(shortName))
            {
                person.Club = ClubToDatabase(shortName, name, name2, session);
            }

            // Accreditations are set before AddPersonToEventOfficials because that method reads
            // this competition's accreditation back from the person.
            foreach (Accreditation accreditation in importInformationPerson.Accreditations)
            {
                person.SetAccreditation(competitionSetting, accreditation);
            }

            AddPersonToEventOfficials(person, competitionSetting, importInformationPerson);

            session.SaveOrUpdate(person);

            if (newPerson)
            {
                LoggingWrapper.Info("Import: Person New: " + person.GetAccreditation(competitionSetting)?.AccreditationId + " " + person.FederationId + " " +
                                    person.GetName());
            }

            return person;
        }

        /// <summary>
        /// Maps an accreditation main function code, compared in upper case, to an
        /// OfficialFunction; for example "tch_spc" gives TechnicalSpecialist and returns true. An
        /// unknown code sets Judge and returns false, so callers must check the result and not the
        /// value.
        /// </summary>
        private static bool TryGetOfficialFunction(string mainFunctionId, ref OfficialFunction function)
        {
            string functionId = mainFunctionId.ToUpper();

            // A function value outside the enum also resets it to Judge and fails, before any code
            // is compared.
            if (!Enum.IsDefined(typeof(OfficialFunction), function))
            {
                function = OfficialFunction.Judge;
                return false;
            }

            if (functionId.Equals("AST_TSP"))
            {
                function = OfficialFunction.AssistantTechnicalSpecialist;
                return true;
            }

            if (functionId.Equals("ROP"))
            {
                function = OfficialFunction.ReplayOperator;
                return true;
            }

            if (functionId.Equals("JU"))
            {
                function = OfficialFunction.Judge;
                return true;
            }

            if (functionId.Equals("RE"))
            {
                function = OfficialFunction.Referee;
                return true;
            }

            if (functionId.Equals("TCH_CTR"))
            {
                function = OfficialFunction.TechnicalController;
                return true;
            }

            if (functionId.Equals("TCH_SPC"))
            {
                function = OfficialFunction.TechnicalSpecialist;
                return true;
            }

            if (functionId.Equals("TM_OFFIC"))
            {
                function = OfficialFunction.TeamOfficial;
                return true;
            }

            if (functionId.Equals("OFFIC"))
            {
                function = OfficialFunction.TechnicalOfficial;
                return true;
            }

            if (functionId.Equals("TCH_DEL"))
            {
                function = OfficialFunction.TechnicalDelegate;
                return true;
            }

            if (functionId.Equals("DOP"))
            {
                function = OfficialFunction.DataOperator;
                return true;
            }

            if (functionId.Equals("MEDIC"))
            {
                function = OfficialFunction.MedicalAdvisor;
                return true;
            }

            // Two different codes both map to Representative.
            if (functionId.Equals("ISUR") || functionId.Equals("IF_REP"))
            {
                function = OfficialFunction.Representative;
                return true;
            }

            function = OfficialFunction.Judge;
            return false;
        }
    }
}
