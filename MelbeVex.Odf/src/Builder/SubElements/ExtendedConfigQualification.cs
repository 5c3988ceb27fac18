/*
 * Produces the qualification configuration items for a segment: how many competitors move on,
 * which phase they move to, and the rule code. Only short segments with a positive qualifier count
 * yield items; all others get an empty list. For a team event the event's team count is used when
 * it is positive, and otherwise the segment's own count.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements
{
	public class ExtendedConfigQualification : IExtendedConfigQualification
	{
		public IResultSystemCode ResultSystemCode { get; set; }

		/// <summary>
		/// For a team event with 8 qualifiers this gives FROM_RANK 1 and TO_RANK 8 against the last
		/// segment's result system code, plus QUAL_RULE "PT8^F".
		/// </summary>
		public List<extendedConfigType> GetQualificationConfig(Segment segment, bool isPhaseMessage)
		{
			var qualificationSize = GetQualification(segment);
			string rscNextPhase = GetRscNextPhase(segment);

			var extendedConfigTypes = new List<extendedConfigType>();
			if (qualificationSize <= 0)
			{
				return extendedConfigTypes;
			}

			extendedConfigTypes.Add(new extendedConfigType("QUALIFICATION", "FROM_RANK", rscNextPhase, "1"));
			extendedConfigTypes.Add(new extendedConfigType("QUALIFICATION", "TO_RANK", rscNextPhase, qualificationSize.ToString()));

			extendedConfigTypes.Add(new extendedConfigType("QUALIFICATION", "QUAL_RULE", GetQualificationRule(segment, qualificationSize)));
			return extendedConfigTypes;
		}

		/// <summary>
		/// Returns 0 for any segment that is not a short segment, which makes
		/// GetQualificationConfig return an empty list.
		/// </summary>
		private static int GetQualification(Segment segment)
		{
			int qualification = 0;
			if (!segment.IsShortSegment())
			{
				return qualification;
			}

			CompetitionEvent parentEvent = segment.ParentCategory.ParentEvent;

			// Single oder Team bestimmen raus
			bool isTeamCompetition = parentEvent.IsTeamCompetition;

			// Anzahl der Qualifizierten für die Teams holen
			int numberQualifiedForTeams = parentEvent.NumberQualifiedForTeams;

			if (isTeamCompetition && numberQualifiedForTeams > 0)
			{
				qualification = numberQualifiedForTeams;
			}
			else
			{
				// Anzahl der Qualifizierten in diesem Segment holen
				int numberQualified = segment.NumberQualified;
				if (numberQualified > 0)
				{
					qualification = numberQualified;
				}
			}

			return qualification;
		}

		/// <summary>
		/// The prefix is PT for team events and UT otherwise, followed by the count and "^F". A
		/// single event with 24 qualifiers gives "UT24^F".
		/// </summary>
		private static string GetQualificationRule(Segment segment, int bestX)
		{
			if (segment.ParentCategory.ParentEvent.IsTeamCompetition)
			{
				return "PT" + bestX + "^F";
			}

			return "UT" + bestX + "^F";
		}

		/// <summary>
		/// The next phase is the category's last segment, coded at category level. Segments that
		/// are not short segments get an empty string.
		/// </summary>
		private string GetRscNextPhase(Segment segment)
		{
			if (!segment.IsShortSegment())
			{
				return string.Empty;
			}

			var parentEvent = segment.ParentCategory.ParentEvent;

			// Single oder Team bestimmen raus
			bool isTeamCompetition = parentEvent.IsTeamCompetition;

			// Anzahl der Qualifizierten für die Teams holen
			int numberQualifiedForTeams = parentEvent.NumberQualifiedForTeams;

			string rscNextPhase;
			if (isTeamCompetition && numberQualifiedForTeams > 0)
			{
				rscNextPhase = ResultSystemCode.GetFrom(segment.ParentCategory.GetLastSegment(), Level.Category);
			}
			else
			{
				rscNextPhase = ResultSystemCode.GetFrom(segment.ParentCategory.GetLastSegment(), Level.Category);
			}

			return rscNextPhase;
		}
	}
}
