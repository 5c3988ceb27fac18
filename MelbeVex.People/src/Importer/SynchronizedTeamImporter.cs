/*
 * Imports synchronized teams from one XML document within a single NHibernate session and
 * transaction, committing only after every team has been processed. Import parses the string, and
 * ImportFromInitialDownload rejects documents whose DocumentCode lacks "FSK" or whose competition
 * cannot be found. The SynchronizedTeamFromInitialDownload property, which must be set before
 * Import runs, then parses the team records. For each record, an existing team is looked up by
 * accreditation or federation id, and the ImportInformation mode decides which of the team, club,
 * category entry, planned elements, music, coaches, statistics or season best are written. Every
 * step after the lookup is skipped for records whose category type is not SynchronizedSkating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;
using DomainModelCompetitionSetting = MelbeVex.Infrastructure.DomainModel.Competition.CompetitionSetting;
using NHibernate;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Athletes.SynchronizedTeams;

namespace MelbeVex.People.Importer
{
	public class SynchronizedTeamImporter : CompetitorImporterBase, ISynchronizedTeamImporter
	{
		public ISynchronizedTeamFromInitialDownload SynchronizedTeamFromInitialDownload
		{
			get; set;
		}

		public void Import(string xml, ImportInformation importInformation)
		{
			using (ISession session = SessionManager.GetSession())
			{
				using (session.BeginTransaction())
				{
					// Any exception from here on skips Commit, so this call commits none of the
					// document's work.
					var document = XDocument.Parse(xml);
					ImportFromInitialDownload(document, importInformation, session);
					session.Transaction.Commit();
				}
			}
		}
		
		private void AddClub(SynchronizedTeam synchronizedTeam, ImportInformationBase importInformation, ISession session)
		{
			if (synchronizedTeam == null)
			{
				return;
			}
			// CheckCategoryType returns true for a category that is not synchronized, so true
			// means skip; the same guard opens each Add* helper and MusicAndRhythms.
			if (CheckCategoryType(importInformation.CategoryType))
			{
				return;
			}
			// This step needs only a non-null Club, not a non-empty short name as in
			// SynchronizedTeamToDatabase, before ClubToDatabase is called.
			if (importInformation.Club == null)
			{
				return;
			}
			var clubShortName = importInformation.Club?.ShortName;
			var clubName = importInformation.Club?.Name;
			var clubName2 = importInformation.Club?.Name2;
			synchronizedTeam.Club = ClubToDatabase(clubShortName, clubName, clubName2, session);
			session.SaveOrUpdate(synchronizedTeam);
		}
		
		private void AddCoaches(Competitor synchronizedTeam, ImportInformationBase importInformation, bool updateAlways, ISession session)
		{
			if (CheckCategoryType(importInformation.CategoryType))
			{
				return;
			}
			UpdateCoaches(synchronizedTeam, importInformation, updateAlways, session);
		}

		private void AddEntryToCategory(Competitor synchronizedTeam, CompetitionEvent competitionEvent, ImportInformationBase importInformation, ISession session)
		{
			if (CheckCategoryType(importInformation.CategoryType))
			{
				return;
			}
			EntryToCategory(synchronizedTeam, competitionEvent, importInformation, session);
		}

		private void AddPlannedElements(Competitor synchronizedTeam, ImportInformationBase importInformation, bool updateAlways, ISession session)
		{
			if (CheckCategoryType(importInformation.CategoryType))
			{
				return;
			}
			UpdatePlannedElements(synchronizedTeam, importInformation, updateAlways, session);
		}

		private void AddSeasonBest(Competitor synchronizedTeam, ImportInformationBase importInformation, ISession session)
		{
			if (CheckCategoryType(importInformation.CategoryType))
			{
				return;
			}
			UpdateSeasonBest(synchronizedTeam, importInformation, session);
		}
		
		private void AddStatistics(Competitor synchronizedTeam, ImportInformationBase importInformation, ISession session)
		{
			if (CheckCategoryType(importInformation.CategoryType))
			{
				return;
			}
			UpdateStatistics(synchronizedTeam, importInformation, session);
		}
		
		/// <summary>
		/// A null category type also counts as not synchronized, so teams whose event code
		/// GetCategoryType rejected are skipped.
		/// </summary>
		private static bool CheckCategoryType(Types? categoryType)
		{
			return categoryType != Types.SynchronizedSkating;
		}

		private static bool CheckForFigureSkating(XDocument document)
		{
			var documentCode = document.Root?.Attribute("DocumentCode")?.Value;
			if (documentCode == null)
			{
				return false;
			}
			// The match is case-insensitive, so a DocumentCode containing "fsk" passes; a missing
			// root attribute fails the check.
			return documentCode.ToUpper().Contains("FSK");
		}

		/// <summary>
		/// Accreditations are keyed by competition setting, so every DTO in the list is mapped onto
		/// the single entry for this setting: with two DTOs, the second overwrites the fields the
		/// first set. A null list returns a new empty dictionary.
		/// </summary>
		private IDictionary<DomainModelCompetitionSetting, Accreditation> CreateAccreditations(DomainModelCompetitionSetting competitionSetting, IList<AccreditationDto> accreditationDtoList, Competitor competitor)
		{
			if (accreditationDtoList == null)
			{
				return new Dictionary<DomainModelCompetitionSetting, Accreditation>();
			}
			var accreditations = competitor.GetAccreditations();
			foreach (var accreditationDto in accreditationDtoList)
			{
				Accreditation accreditation;
				// The first DTO for a setting creates a new Accreditation bound to it; later ones,
				// or an entry the competitor already holds, update that entry in place.
				if (!accreditations.ContainsKey(competitionSetting))
				{
					accreditation = Mapper.Map<AccreditationDto, Accreditation>(accreditationDto,
						new Accreditation());
					accreditation.Setting = competitionSetting;
					accreditations.Add(competitionSetting, accreditation);
				}
				else
				{
					accreditation = accreditations[competitionSetting];
					Mapper.Map<AccreditationDto, Accreditation>(accreditationDto, accreditation);
				}
			}

			return accreditations;
		}

		private static SynchronizedTeam FindSynchronizedTeam(CompetitionEvent competition, SaveSynchronizedTeamDto synchronizedTeamDto, ISession session)
		{
			var accreditationId = synchronizedTeamDto?.Accreditations?.FirstOrDefault()?.AccreditationId;
			var federationId = synchronizedTeamDto?.FederationId;
			// With neither id there is nothing to match on, so null is returned, which
			// SynchronizedTeamToDatabase treats as a new team.
			if (String.IsNullOrEmpty(accreditationId) && String.IsNullOrEmpty(federationId))
			{
				return null;
			}
			// The accreditation match is limited to this competition's setting. When it finds
			// nothing, including when accreditationId is null because the non-null check excludes
			// every row, the federation id is tried instead.
			var synchronizedTeam = session.QueryOver<SynchronizedTeam>().JoinQueryOver(synchronizedTeam => synchronizedTeam.Accreditations[competition.CompetitionSetting]).Where(accreditation => accreditation.AccreditationId != null && accreditation.AccreditationId == accreditationId).SingleOrDefault() ?? FindSynchronizedTeamBy(federationId, session);

			return synchronizedTeam;
		}

		private static SynchronizedTeam FindSynchronizedTeamBy(string federationId, ISession session)
		{
			// The non-null check keeps a null federationId from matching teams that have none, so
			// null input yields null.
			var synchronizedTeam = session.QueryOver<SynchronizedTeam>().Where(synchronizedTeam => synchronizedTeam.FederationId != null && synchronizedTeam.FederationId == federationId).SingleOrDefault();

			return synchronizedTeam;
		}

		private IEnumerable<ImportInformationSynchronizedTeam> GetSynchronizedTeamFromInitialDownload(CompetitionEvent competitionEvent, XDocument document)
		{
			// ToList runs the deferred parse once, before any database work in the loop.
			return SynchronizedTeamFromInitialDownload.Parse(competitionEvent, document).ToList();
		}

		private void ImportFromInitialDownload(XDocument document, ImportInformation importInformation, ISession session)
		{
			if (!CheckForFigureSkating(document))
			{
				// Documents of other sports are rejected before any query, and the exception ends
				// Import without Commit.
				throw new ArgumentException("Not for Figure Skating.");
			}
			var competition = GetCompetition(document, session);
			if (competition == null)
			{
				throw new ArgumentException("No competition found.");
			}
			foreach (var synchronizedTeamDto in GetSynchronizedTeamFromInitialDownload(competition, document))
			{
				// SkatingArchiveSeasonBest and SkatingArchive look teams up by federation id alone,
				// ignoring competition accreditations.
				var synchronizedTeam = importInformation == ImportInformation.SkatingArchiveSeasonBest || importInformation == ImportInformation.SkatingArchive ? FindSynchronizedTeamBy(synchronizedTeamDto.SynchronizedTeamDto?.FederationId, session) : FindSynchronizedTeam(competition, synchronizedTeamDto.SynchronizedTeamDto, session);

				if (synchronizedTeam != null)
				{
					// Only found teams are logged here; new teams are logged in
					// SynchronizedTeamToDatabase after saving.
					LoggingWrapper.Info("Import: Synchronized Team Found: " + synchronizedTeam.GetAccreditation(competition)?.AccreditationId + " " + synchronizedTeam.FederationId + " " + synchronizedTeam.GetName());
				}
				// Only PersonCompetitor and OnlyAddNewInformation create or update the team itself; the other modes work
				// on an existing team and may pass null when none is found.
				if (importInformation == ImportInformation.PersonCompetitor || importInformation == ImportInformation.OnlyAddNewInformation)
				{
					synchronizedTeam = SynchronizedTeamToDatabase(competition, synchronizedTeam, synchronizedTeamDto, session);
					// AddClub and AddEntryToCategory run after the team has been saved, so they
					// receive the entity returned by SynchronizedTeamToDatabase.
					AddClub(synchronizedTeam, synchronizedTeamDto, session);
					AddEntryToCategory(synchronizedTeam, competition, synchronizedTeamDto, session);
				}

				if (importInformation == ImportInformation.PlannedElements || importInformation == ImportInformation.PersonCompetitor || importInformation == ImportInformation.OnlyAddNewInformation || importInformation == ImportInformation.SkatingArchive)
				{
					// Every mode except OnlyAddNewInformation passes true for updateAlways.
					AddPlannedElements(synchronizedTeam, synchronizedTeamDto, importInformation != ImportInformation.OnlyAddNewInformation, session);
				}

				if (importInformation == ImportInformation.Music || importInformation == ImportInformation.PersonCompetitor || importInformation == ImportInformation.OnlyAddNewInformation || importInformation == ImportInformation.SkatingArchive)
				{
					MusicAndRhythms(synchronizedTeam, synchronizedTeamDto, importInformation != ImportInformation.OnlyAddNewInformation, session);
				}

				if (importInformation == ImportInformation.Coaches || importInformation == ImportInformation.PersonCompetitor || importInformation == ImportInformation.OnlyAddNewInformation || importInformation == ImportInformation.SkatingArchive)
				{
					AddCoaches(synchronizedTeam, synchronizedTeamDto, importInformation != ImportInformation.OnlyAddNewInformation, session);
				}

				// Statistics are never imported in SkatingArchiveSeasonBest mode, and season bests only in that
				// mode.
				if (importInformation == ImportInformation.Statistics || importInformation == ImportInformation.PersonCompetitor || importInformation == ImportInformation.OnlyAddNewInformation || importInformation == ImportInformation.SkatingArchive)
				{
					AddStatistics(synchronizedTeam, synchronizedTeamDto, session);
				}

				if (importInformation == ImportInformation.SkatingArchiveSeasonBest)
				{
					AddSeasonBest(synchronizedTeam, synchronizedTeamDto, session);
				}
			}
		}

		private void MusicAndRhythms(Competitor synchronizedTeam, ImportInformationBase importInformation, bool updateAlways, ISession session)
		{
			if (CheckCategoryType(importInformation.CategoryType))
			{
				return;
			}
			UpdateMusicAndRhythms(synchronizedTeam, importInformation, updateAlways, session);
		}

		private SynchronizedTeam SynchronizedTeamToDatabase(CompetitionEvent competitionEvent, SynchronizedTeam synchronizedTeam, ImportInformationSynchronizedTeam importInformationSynchronizedTeam, ISession session)
		{
			var synchronizedTeamDto = importInformationSynchronizedTeam.SynchronizedTeamDto;
			var isNewSynchronizedTeam = false;
			// An existing team is overwritten in place with the DTO values; otherwise a new entity
			// is mapped and flagged for the log message after saving.
			if (synchronizedTeam != null)
			{
				Mapper.Map<SynchronizedTeamDto, SynchronizedTeam>(synchronizedTeamDto, synchronizedTeam);
			}
			else
			{
				synchronizedTeam = Mapper.Map<SynchronizedTeam>(synchronizedTeamDto);
				isNewSynchronizedTeam = true;
			}
			// An empty or missing NOC code leaves the team's current nation unchanged; the same
			// holds for the club when its short name is empty.
			if (!String.IsNullOrEmpty(importInformationSynchronizedTeam.SynchronizedTeamDto.NocCode))
			{
				synchronizedTeam.Nation = NationToDatabase(synchronizedTeamDto.NocCode, string.Empty, session);
			}
			var clubShortName = importInformationSynchronizedTeam.Club?.ShortName;
			var clubName = importInformationSynchronizedTeam.Club?.Name;
			var clubName2 = importInformationSynchronizedTeam.Club?.Name2;
			if (!String.IsNullOrEmpty(clubShortName))
			{
				synchronizedTeam.Club = ClubToDatabase(clubShortName, clubName, clubName2, session);
			}
			// Accreditations are rebuilt only when a competition is given, since they are keyed by
			// its setting.
			if (competitionEvent != null)
			{
				synchronizedTeam.Accreditations = CreateAccreditations(competitionEvent.CompetitionSetting, synchronizedTeamDto.Accreditations, synchronizedTeam);
			}
			// SaveOrUpdate inserts a new team or updates a found one in the session opened by
			// Import.
			session.SaveOrUpdate(synchronizedTeam);
			if (isNewSynchronizedTeam)
				LoggingWrapper.Info("Import: Synchronized Team New: " + synchronizedTeam.GetAccreditation(competitionEvent)?.AccreditationId + " " + synchronizedTeam.FederationId + " " + synchronizedTeam.GetName());
			return synchronizedTeam;
		}
	}
}
