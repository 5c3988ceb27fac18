/*
 * Imports pairs and ice-dance couples from a figure-skating XML download into the database through
 * one NHibernate session and transaction. Import parses the text and hands the document to
 * ImportFromInitialDownload. That method checks the document code and finds the competition, then
 * walks the couples parsed from Team elements, and after them those parsed from Entry elements.
 * Each parsed couple is matched to a stored Couple by accreditation or federation id. The import
 * mode then decides whether the couple is created or updated, and which of music, planned
 * elements, coaches, statistics and season bests are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using AutoMapper;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DtoConverter;
using NHibernate;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Athletes.Couples;

namespace MelbeVex.People.Importer
{
    /// <summary>
    /// Both parser properties must be assigned before Import runs, since ImportFromInitialDownload
    /// calls each of them on every import.
    /// </summary>
    public class CoupleImporter : CompetitorImporterBase, ICoupleImporter
    {
        public ICouplesFromInitialDownload CouplesFromInitialDownload { get; set; }

        public IEntriesCouplesFromInitialDownload EntriesCouplesFromInitialDownload { get; set; }

        /// <summary>
        /// The whole document is imported inside one transaction, and Commit is called only after
        /// every couple has been processed. An exception from parsing or importing skips Commit, so
        /// nothing from a failed import is committed.
        /// </summary>
        public void Import(string xml, ImportInformation importInformation)
        {
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                XDocument document = XDocument.Parse(xml);
                ImportFromInitialDownload(document, importInformation, session);
                transaction.Commit();
            }
        }

        private void AddCoaches(Competitor couple, ImportInformationBase importInformation, bool updateAlways, ISession session)
        {
            if (CheckCategoryType(importInformation.CategoryType))
            {
                return;
            }

            UpdateCoaches(couple, importInformation, updateAlways, session);
        }

        private void AddEntryToCategory(Competitor couple, CompetitionEvent competitionEvent, ImportInformationBase importInformation, ISession session)
        {
            if (CheckCategoryType(importInformation.CategoryType))
            {
                return;
            }

            EntryToCategory(couple, competitionEvent, importInformation, session);
        }

        private void AddMusicAndRhythms(Competitor couple, ImportInformationBase importInformation, bool updateAlways, ISession session)
        {
            if (CheckCategoryType(importInformation.CategoryType))
            {
                return;
            }

            UpdateMusicAndRhythms(couple, importInformation, updateAlways, session);
        }

        private void AddPlannedElements(Competitor couple, ImportInformationBase importInformation, bool updateAlways, ISession session)
        {
            if (CheckCategoryType(importInformation.CategoryType))
            {
                return;
            }

            UpdatePlannedElements(couple, importInformation, updateAlways, session);
        }

        private void AddSeasonBest(Competitor couple, ImportInformationBase importInformation, ISession session)
        {
            if (CheckCategoryType(importInformation.CategoryType))
            {
                return;
            }

            UpdateSeasonBest(couple, importInformation, session);
        }

        private void AddStatistics(Competitor couple, ImportInformationBase importInformation, ISession session)
        {
            if (CheckCategoryType(importInformation.CategoryType))
            {
                return;
            }

            UpdateStatistics(couple, importInformation, session);
        }

        /// <summary>
        /// A true result means skip. It is returned for anything that is not a couple category,
        /// including a null CategoryType such as the parser produces for a team without a
        /// RegisteredEvent, so each Add helper writes nothing in those cases.
        /// </summary>
        private static bool CheckCategoryType(Category.Types? categoryType)
        {
            return categoryType != Category.Types.Pairs && categoryType != Category.Types.IceDance;
        }

        /// <summary>
        /// Upper-casing makes the test case-insensitive, so a DocumentCode containing "fsk" also
        /// passes. A missing root or attribute yields false, and the import then throws.
        /// </summary>
        private static bool CheckForFigureSkating(XDocument document)
        {
            string documentCode = document.Root?.Attribute("DocumentCode")?.Value;
            return documentCode != null && documentCode.ToUpper().Contains("FSK");
        }

        /// <summary>
        /// Maps the DTO onto the matched couple, or creates a new one when none was found, and then
        /// resolves both partners. If either partner is still missing after the lookups, the couple
        /// is not saved and null is returned.
        /// </summary>
        private Couple CoupleToDatabase(Couple couple, CompetitionEvent competitionEvent, ImportInformationCouple informationCouple, ISession session)
        {
            CoupleDto coupleDto = informationCouple.CoupleDto;
            bool isNewEntry = false;

            if (couple != null)
            {
                Mapper.Map(coupleDto, couple);
            }
            else
            {
                couple = Mapper.Map<Couple>(coupleDto);
                isNewEntry = true;
            }

            // Accreditations are rebuilt only when a competition is known, because they are keyed
            // by its CompetitionSetting.
            if (competitionEvent != null)
            {
                couple.Accreditations = CreateAccreditations(competitionEvent.CompetitionSetting, coupleDto.Accreditations, couple);
            }

            Person lady = FindPerson(competitionEvent, coupleDto.Lady, session);
            Person man = FindPerson(competitionEvent, coupleDto.Man, session);

            // A lookup that finds nobody keeps the partner already on the couple. An existing
            // couple therefore survives a DTO whose partner identifiers are empty, while a new
            // couple then fails the check below.
            couple.Lady = lady ?? couple.Lady;
            couple.Man = man ?? couple.Man;

            if (couple.Lady == null || couple.Man == null)
            {
                LoggingWrapper.Warn("Import: Couple Member not found. Woman: " + couple.Lady?.GetName() + ", Man: " + couple.Man?.GetName());
                return null;
            }

            session.SaveOrUpdate(couple);

            if (isNewEntry)
            {
                LoggingWrapper.Info("Import: Couple New: " + couple.GetAccreditation(competitionEvent)?.AccreditationId + " " + couple.FederationId + " " + couple.GetName());
            }

            return couple;
        }

        /// <summary>
        /// Builds the accreditation map for one competition setting. When the couple has none for this setting yet,
        /// the first DTO is added; after that every further DTO is mapped onto the entry for this
        /// setting, so the last DTO in the list wins.
        /// </summary>
        private IDictionary<CompetitionSetting, Accreditation> CreateAccreditations(CompetitionSetting competitionSetting, IList<AccreditationDto> accreditationDtoList, Competitor couple)
        {
            // A null DTO list yields a fresh empty map rather than the couple's current one.
            if (accreditationDtoList == null)
            {
                return new Dictionary<CompetitionSetting, Accreditation>();
            }

            IDictionary<CompetitionSetting, Accreditation> accreditations = couple.GetAccreditations();
            foreach (AccreditationDto accreditationDto in accreditationDtoList)
            {
                Accreditation accreditation;
                if (!accreditations.ContainsKey(competitionSetting))
                {
                    accreditation = Mapper.Map<AccreditationDto, Accreditation>(accreditationDto, new Accreditation());
                    accreditation.Setting = competitionSetting;
                    accreditations.Add(competitionSetting, accreditation);
                }
                else
                {
                    // The map holds this setting here, so the existing entry is updated.
                    accreditation = accreditations[competitionSetting];
                    Mapper.Map(accreditationDto, accreditation);
                }
            }

            return accreditations;
        }

        /// <summary>
        /// Returns null when the DTO carries neither an accreditation id nor a federation id, and
        /// only the first accreditation DTO is used. When the federation id with RemoveIsuFs
        /// applied equals that accreditation id, only the federation lookup runs. Otherwise the
        /// couple is searched by accreditation id within the competition's setting, falling back to
        /// the federation id. With no accreditation id, the accreditation query can match nothing
        /// because it requires a non-null id, so the result comes from FindCoupleBy.
        /// </summary>
        private static Couple FindCouple(CompetitionEvent competition, SaveCoupleDto coupleDto, ISession session)
        {
            string accreditationId = coupleDto?.Accreditations?.FirstOrDefault()?.AccreditationId;
            string federationId = coupleDto?.FederationId;

            if (string.IsNullOrEmpty(accreditationId) && string.IsNullOrEmpty(federationId))
            {
                return null;
            }

            if (!string.IsNullOrEmpty(federationId) && string.Equals(federationId.RemoveIsuFs(), accreditationId))
            {
                return FindCoupleBy(federationId, session);
            }

            return session.QueryOver<Couple>()
                .JoinQueryOver(couple => couple.Accreditations[competition.CompetitionSetting])
                .Where(accreditation => accreditation.AccreditationId != null && accreditation.AccreditationId == accreditationId)
                .SingleOrDefault()
                ?? FindCoupleBy(federationId, session);
        }

        /// <summary>
        /// Tries the federation id with RemoveIsuFs first and, when no couple matches, with
        /// AddIsuFs, so a stored id matches in either form. Each query expects at most one couple.
        /// </summary>
        private static Couple FindCoupleBy(string federationId, ISession session)
        {
            if (string.IsNullOrEmpty(federationId))
            {
                return null;
            }

            Couple couple = session.QueryOver<Couple>()
                .Where(couple1 => couple1.FederationId != null && couple1.FederationId == federationId.RemoveIsuFs())
                .SingleOrDefault();

            return couple ?? session.QueryOver<Couple>()
                .Where(couple1 => couple1.FederationId != null && couple1.FederationId == federationId.AddIsuFs())
                .SingleOrDefault();
        }

        /// <summary>
        /// The accreditation search within the competition setting runs first. After it, persons
        /// are matched by the federation id only as given, without the RemoveIsuFs or AddIsuFs
        /// variants used for couples.
        /// </summary>
        private static Person FindPerson(CompetitionEvent competition, SavePerson personDto, ISession session)
        {
            string accreditationId = personDto?.Accreditations?.FirstOrDefault()?.AccreditationId;
            string federationId = personDto?.FederationId;

            if (string.IsNullOrEmpty(accreditationId) && string.IsNullOrEmpty(federationId))
            {
                return null;
            }

            Person critAccreditation = session.QueryOver<Person>()
                .JoinQueryOver(person1 => person1.Accreditations[competition.CompetitionSetting])
                .Where(accreditation => accreditation.AccreditationId != null && accreditation.AccreditationId == accreditationId)
                .SingleOrDefault();

            return critAccreditation ?? session.QueryOver<Person>()
                .Where(person => person.FederationId != null && person.FederationId == federationId)
                .SingleOrDefault();
        }

        /// <summary>
        /// ToList runs the lazy parser once here, before the loop starts changing the session.
        /// </summary>
        private IEnumerable<ImportInformationCouple> GetCouplesFromInitialDownload(CompetitionEvent competitionEvent, XDocument document)
        {
            return CouplesFromInitialDownload.Parse(competitionEvent, document).ToList();
        }

        /// <summary>
        /// Throws ArgumentException for a document without the figure-skating code or whose
        /// competition cannot be found; either exception ends Import before Commit.
        /// </summary>
        private void ImportFromInitialDownload(XDocument document, ImportInformation importInformation, ISession session)
        {
            if (!CheckForFigureSkating(document))
            {
                throw new ArgumentException("Not for Figure Skating.");
            }

            CompetitionEvent competitionEvent = GetCompetition(document, session);
            if (competitionEvent == null)
            {
                throw new ArgumentException("No competition found.");
            }

            IEnumerable<ImportInformationCouple> couples = GetCouplesFromInitialDownload(competitionEvent, document);
            foreach (ImportInformationCouple couple1 in couples)
            {
                // The skating archive modes look up only by federation number, never by
                // accreditation.
                Couple couple = importInformation is ImportInformation.SkatingArchive or ImportInformation.SkatingArchiveSeasonBest 
                    ? FindCoupleBy(couple1.CoupleDto?.FederationId, session)
                    : FindCouple(competitionEvent, couple1.CoupleDto, session);

                if (couple != null)
                {
                    LoggingWrapper.Info("Import: Couple Found: " + couple.GetAccreditation(competitionEvent)?.AccreditationId + " " + couple.FederationId + " " + couple.GetName());
                }

                // Only these two modes create or update the couple itself and its category entry.
                // In every other mode the couple is only looked up and may still be null.
                if (importInformation is ImportInformation.PersonCompetitor or ImportInformation.OnlyAddNewInformation)
                {
                    couple = CoupleToDatabase(couple, competitionEvent, couple1, session);
                    AddEntryToCategory(couple, competitionEvent, couple1, session);
                }

                // For example, Music mode runs only AddMusicAndRhythms, with updateAlways true.
                // SkatingArchive mode runs music, planned elements, coaches and statistics with
                // true, but never creates or enters the couple.
                if (importInformation is ImportInformation.Music or ImportInformation.PersonCompetitor
                    or ImportInformation.OnlyAddNewInformation or ImportInformation.SkatingArchive)
                {
                    // In OnlyAddNewInformation mode existing music, elements and coaches are not
                    // overwritten; every other mode passes true to force the update.
                    AddMusicAndRhythms(couple, couple1, importInformation != ImportInformation.OnlyAddNewInformation, session);
                }
                if (importInformation is ImportInformation.PlannedElements or ImportInformation.PersonCompetitor 
                    or ImportInformation.OnlyAddNewInformation or ImportInformation.SkatingArchive)
                {
                    AddPlannedElements(couple, couple1, importInformation != ImportInformation.OnlyAddNewInformation, session);
                }
                if (importInformation is ImportInformation.Coaches or ImportInformation.PersonCompetitor 
                    or ImportInformation.OnlyAddNewInformation or ImportInformation.SkatingArchive)
                {
                    AddCoaches(couple, couple1, importInformation != ImportInformation.OnlyAddNewInformation, session);
                }

                if (importInformation is ImportInformation.Statistics or ImportInformation.PersonCompetitor 
                    or ImportInformation.OnlyAddNewInformation or ImportInformation.SkatingArchive)
                {
                    // Statistics take no update flag, so they are written the same way in every
                    // mode that reaches this call.
                    AddStatistics(couple, couple1, session);
                }

                // Season bests are imported only in SkatingArchiveSeasonBest mode, and couple may be
                // null here when no match was found.
                if (importInformation == ImportInformation.SkatingArchiveSeasonBest)
                {
                    AddSeasonBest(couple, couple1, session);
                }
            }

            // Entry elements are handled in a second pass, after team elements, and only create or
            // enter couples in the PersonCompetitor and OnlyAddNewInformation modes.
            List<ImportInformationCouple> couplesWithEntries = EntriesCouplesFromInitialDownload.Parse(competitionEvent, document).ToList();
            foreach (ImportInformationCouple coupleWithEntry in couplesWithEntries)
            {
                // This pass uses FindCouple whatever the mode. The entry parser sets no federation
                // id, so matching here depends on the first accreditation id.
                Couple couple = FindCouple(competitionEvent, coupleWithEntry.CoupleDto, session);

                if (couple != null)
                {
                    LoggingWrapper.Info("Import: Entry Found: " + couple.GetAccreditation(competitionEvent)?.AccreditationId + " " + couple.FederationId + " " + couple.GetName());
                }

                if (importInformation is ImportInformation.PersonCompetitor or ImportInformation.OnlyAddNewInformation)
                {
                    couple = CoupleToDatabase(couple, competitionEvent, coupleWithEntry, session);
                    AddEntryToCategory(couple, competitionEvent, coupleWithEntry, session);
                }
            }
        }
    }
}
