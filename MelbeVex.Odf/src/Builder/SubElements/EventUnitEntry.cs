/*
 * Builds the list of event-unit entry items for one competitor in one segment of a result message.
 * GetEventUnitEntryTypeList resets a shared list field and resolves the participating competitor.
 * Each private helper then appends its own items to that field in a fixed order: music, season and
 * personal best, planned elements, coach and club. Only when the entry has a result for the
 * segment does it go on to add the warm-up group and the start and finish times from the time
 * entry. The helpers depend on the field being reset first, so they only make sense when called
 * through this method.
 */
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.Schema;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Odf.Builder.SubElements
{
	[OdfMessageType(documentTypeType.DT_RESULT)]
	public class EventUnitEntry : IEventUnitEntry
	{
		/// <summary>
		/// Collects the items for the current call; it is recreated at the start of every
		/// GetEventUnitEntryTypeList call and filled by the helpers.
		/// </summary>
		private IList<eventUnitEntryType> _eventUnitEntryTypeList;
		public           ILongNameFinder  LongNameFinder         { get; set; }
		public           IOdfDateTimeFormatter  OdfDateTimeFormatter    { get; set; }
		public           IPrintNamesGenerator   PrintNamesGenerator     { get; set; }

		public IList<eventUnitEntryType> GetEventUnitEntryTypeList(Infrastructure.DomainModel.Competition.Entry entry, Segment segment, TimeEntry? timeEntry)
		{
			_eventUnitEntryTypeList = new List<eventUnitEntryType>();

			// When the time entry has a result, its competitor is passed on so
			// GetParticipatingCompetitor can pick who skates in this segment. The result may be
			// null, and every helper accepts that.
			Competitor? competitor = entry.Competitor.GetParticipatingCompetitor(segment, timeEntry?.CompetitorResult?.Competitor);
			GetMusic(competitor, segment);
			GetSeasonPersonalBest(competitor, segment);
			GetPlannedElements(competitor, segment);
			GetCoachInformation(competitor);
			GetClub(competitor, segment);

			// Without a result for this segment the list ends with the competitor items only, and
			// the group and times are skipped.
			CompetitorResult? competitorResult = entry.Results.FirstOrDefault(x => Equals(x.ParentSegment, segment));
			if (competitorResult is null)
			{
				return _eventUnitEntryTypeList;
			}

			// MinValue marks a time as not set. The checks below use it to drop START_TIME and
			// FINISH_TIME when there is no time entry or no times were calculated.
			DateTime startTime = DateTime.MinValue;
			DateTime finishTime = DateTime.MinValue;

			if (timeEntry is not null)
			{
				var group = timeEntry.WarmupGroup.ToString();

				// nur wenn eine Zeit berechnet wurde
				if (timeEntry.CompetitorResult?.NoTimesCalculated != true)
				{
					startTime = timeEntry.Start;
					finishTime = timeEntry.End;
				}

				// The group is added whenever a time entry exists, even when its times are not
				// used.
				_eventUnitEntryTypeList.Add(new eventUnitEntryType("EUE", "GROUP", group));
			}

			if (startTime != DateTime.MinValue)
			{
				_eventUnitEntryTypeList.Add(new eventUnitEntryType("EUE", "START_TIME", OdfDateTimeFormatter.GetOdfTimeWithDots(startTime)));
			}

			if (finishTime != DateTime.MinValue)
			{
				_eventUnitEntryTypeList.Add(new eventUnitEntryType("EUE", "FINISH_TIME", OdfDateTimeFormatter.GetOdfTimeWithDots(finishTime)));
			}

			return _eventUnitEntryTypeList;
		}

		/// <summary>
		/// Adds a score formatted with two decimals in invariant culture, so 85.5 becomes "85.50".
		/// A zero value is treated as absent and adds nothing.
		/// </summary>
		private void AddEntryType(string type, string code, decimal value)
		{
			if (value == decimal.Zero)
			{
				return;
			}

			_eventUnitEntryTypeList.Add(new eventUnitEntryType(type, code, value.ToString("#0.00", System.Globalization.CultureInfo.InvariantCulture)));
		}

		private void GetClub(Competitor? competitor, Segment segment)
		{
			var club = competitor?.GetClub();
			// A club name made only of slashes or backslashes, such as "/", counts as empty and is
			// not written.
			if (!string.IsNullOrEmpty(club?.Replace("/", "").Replace("\\", "")))
			{
				_eventUnitEntryTypeList.Add(new eventUnitEntryType("ER_EXTENDED", "CLUB", "1", club));
			}

			// Kurzname
			var club2 = competitor?.GetClubShort();
			if (!string.IsNullOrEmpty(club2?.Replace("/", "").Replace("\\", "")))
			{
				_eventUnitEntryTypeList.Add(new eventUnitEntryType("ER_EXTENDED", "CLUB", "2", club2));
			}

			// dritter Club nur wenn eine zusätzliche Sprache eingestellt ist
			if (segment.ParentCategory.ParentEvent.CompetitionSetting.AdditionalLanguage == AdditionalLanguage.English)
			{
				// Club 3 is skipped when the additional language setting is English.
				return;
			}

			var club3 = competitor?.GetClub2();
			if (!string.IsNullOrEmpty(club3?.Replace("/", "").Replace("\\", "")))
			{
				_eventUnitEntryTypeList.Add(new eventUnitEntryType("ER_EXTENDED", "CLUB", "3", club3));
			}
		}

		/// <summary>
		/// Joins the short names of all coach records with ", " and then appends the free-text
		/// CoachesString. When there are no coach records, CoachesString is used alone. For coaches
		/// A and B plus the string "C" the result is "A, B, C". Nothing is added when both sources
		/// are empty.
		/// </summary>
		private void GetCoachInformation(Competitor? competitor)
		{
			var coaches = string.Empty;

			// zuerst den Namen aus DB holen, das ist ni den unterschiedlichen Sprachen
			if (competitor?.Coaches is { Count: > 0 })
			{
				bool first = true;
				foreach (Person coach in competitor.Coaches)
				{
					if (first)
					{
						coaches = PrintNamesGenerator.GetNameShortFrom(coach);
						first = false;
					}
					else
					{
						coaches = coaches + ", " + PrintNamesGenerator.GetNameShortFrom(coach);
					}
				}
			}

			// wenn schon in der Firmendatenbank ein Name hinterlegt war, dann nehmen wir diesen
			// das wäre im Moment bei den Melderimports der Fall
			if (coaches.Length <= 0 && competitor?.CoachesString?.Length > 0)
			{
				coaches = competitor?.CoachesString;
			}
			else if (coaches.Length > 0 && competitor?.CoachesString?.Length > 0)
			{
				coaches = coaches + ", " + competitor.CoachesString;
			}
			
			if (!string.IsNullOrEmpty(coaches))
			{
				_eventUnitEntryTypeList.Add(new eventUnitEntryType("EUE", "COACH", coaches));
			}
		}

		/// <summary>
		/// Chooses free or short program music according to the segment kind, within the music
		/// group derived from the category type. The title is added only if it is not empty.
		/// </summary>
		private void GetMusic(Competitor? competitor, Segment segment)
		{
			MusicGroup group = AutoMapperExtensions.GetMusicGroupFromCategoryType(segment.ParentCategory.Type);

			Music? music = segment.IsFreeSegment() ? competitor?.GetFreeMusic(group) : competitor?.GetShortMusic(group);
			if (!string.IsNullOrEmpty(music?.Title))
			{
				_eventUnitEntryTypeList.Add(new eventUnitEntryType("EUE", "MUSIC", music.Title));
			}
		}

		/// <summary>
		/// Adds two items per planned element, both keyed by its 1-based position: the element code
		/// and its long name for the segment. Three elements yield six items numbered 1 to 3.
		/// </summary>
		private void GetPlannedElements(Competitor? competitor, Segment segment)
		{
			// kann auch null sein bei den MasterComps
			// dann nicht die Plannedelements für den Master ausgeben
			IList<PlannedElement>? plannedElements = competitor?.PlannedElementsShort;
			if (segment.IsFreeSegment())
			{
				plannedElements = competitor?.PlannedElementsFree;
			}
			// Nothing is added when the competitor has no planned elements for this segment kind,
			// or when there is no competitor.
			if (plannedElements is null)
			{
				return;
			}

			for (int i = 0; i < plannedElements.Count; i++)
			{
				_eventUnitEntryTypeList.Add(new eventUnitEntryType("EUE", "ELEMENT_CODE", (i + 1).ToString(), plannedElements[i]?.UnitName));
				_eventUnitEntryTypeList.Add(new eventUnitEntryType("EUE", "ELEMENT_DESC", (i + 1).ToString(), LongNameFinder.GetLongNameOdfFrom(plannedElements[i]?.UnitName, segment)));
			}
		}

		/// <summary>
		/// Writes SB and PB from the competitor statistic for the matching segment kind.
		/// AddEntryType drops zero values, so a best that is not recorded is left out.
		/// </summary>
		private void GetSeasonPersonalBest(Competitor? competitor, Segment segment)
		{
			if (competitor?.Statistic is null)
			{
				return;
			}

			if (segment.IsFreeSegment())
			{
				AddEntryType("EUE", "SB", competitor.Statistic.SeasonBestFree);
				AddEntryType("EUE", "PB", competitor.Statistic.PersonalBestFree);
			}
			else
			{
				AddEntryType("EUE", "SB", competitor.Statistic.SeasonBestShort);
				AddEntryType("EUE", "PB", competitor.Statistic.PersonalBestShort);
			}
		}
	}
}
