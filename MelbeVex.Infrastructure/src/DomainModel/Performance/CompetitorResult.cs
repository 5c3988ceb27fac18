/*
 * Represents one competitor's performance in a segment and derives its effective status from four
 * inputs: its own Status, the Entry's status, whether the segment is free, and whether the event
 * is a team competition. The status queries walk Entry, ExecutedProgram and
 * ParentSegment.ParentCategory.ParentEvent, so all of these must be set before any query runs. The
 * parameterless constructor leaves them null.
 */
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Performance
{
	public class CompetitorResult : DomainObject<int>
	{
		public virtual Competitor Competitor { get; set; }

		public virtual CompetitorResultRankLegacy CompetitorResultRankLegacy { get; set; }

		public virtual decimal CurrentPersonalBest { get; set; }

		public virtual decimal CurrentSeasonBest { get; set; }

		public virtual Entry Entry { get; set; }

		public virtual ExecutedProgram ExecutedProgram { get; set; }

		public virtual ManuallyQualificationMark ManuallyQualifiedForNextRound { get; set; }

		public virtual bool NoTimesCalculated { get; set; }

		public virtual Segment ParentSegment { get; set; }

		public virtual int StartNumber { get; set; }

		public virtual PerformanceStatus Status { get; set; }

		public CompetitorResult()
		{
		}

		/// <summary>
		/// Registers the new result in parentSegment.CompetitorResults, so parentSegment must not
		/// be null and the segment holds the result as soon as it is built.
		/// </summary>
		public CompetitorResult(Entry entry, Segment parentSegment)
		{
			Entry = entry;
			ParentSegment = parentSegment;
			parentSegment.CompetitorResults.Add(this);
		}

		/// <summary>
		/// Scoring must be done. The parameterless HasEntryIrmDuringTeamEvent call resolves to the
		/// private overload, which reads IsTeamCompetition from the event itself.
		/// </summary>
		public virtual bool CompletedSuccessfully()
		{
			return ExecutedProgram.ScoringDone &&
				(Status == PerformanceStatus.Active || HasEntryIrmDuringTeamEvent());
		}

		public virtual PerformanceStatus GetStatus(bool checkIndividual = true)
		{
			var status = Status;

			var isFreeSegment = ParentSegment.IsFreeSegment();
			// When checkIndividual is true in a non-team event, checkIrm is true and a
			// disqualified entry maps to Active; otherwise the disqualification is passed through.
			var checkIrm = !ParentSegment.ParentCategory.ParentEvent.IsTeamCompetition && checkIndividual;

			switch (Entry.Status)
			{
				case EntryStatus.Disqualified:
					return checkIrm ? PerformanceStatus.Active : PerformanceStatus.Disqualified;
				case EntryStatus.DisqualifiedForUnsportsmanlike:
					return checkIrm
						? PerformanceStatus.Active
						: PerformanceStatus.DisqualifiedForUnsportsmanlike;
				case EntryStatus.WithdrawnQualification:
					return PerformanceStatus.WithDrawn;
				case EntryStatus.WithdrawnFinal:
					// A final withdrawal counts only in the free segment: WithdrawnFinal gives
					// WithDrawn there and Active in every other segment.
					return isFreeSegment ? PerformanceStatus.WithDrawn : PerformanceStatus.Active;
				case EntryStatus.Active:
					return status;
				default:
					return status;
			}
		}

		/// <summary>
		///     Checks if special irm during team event exists
		/// </summary>
		public virtual bool HasEntryIrmDuringTeamEvent(bool isTeamCompetition) => isTeamCompetition && CheckEntryIrmDuringTeamEvent();

		/// <summary>
		///     Checks if irm exists
		/// </summary>
		public virtual bool HasIrm() => Status is PerformanceStatus.WithDrawn or PerformanceStatus.Disqualified or PerformanceStatus.DisqualifiedForUnsportsmanlike;

		public virtual bool HasTeamIrm(bool isTeamCompetition) => isTeamCompetition && CheckTeamIrm();

		public virtual bool IsInvalid() => GetStatus() != PerformanceStatus.Active;

		/// <summary>
		/// &amp;&amp; binds before ||, so a qualification withdrawal always counts, while a final
		/// withdrawal counts only in the free segment.
		/// </summary>
		public virtual bool IsTeamWithdrawn() => Entry.Status == EntryStatus.WithdrawnFinal && ParentSegment.IsFreeSegment() || Entry.Status == EntryStatus.WithdrawnQualification;

		public virtual bool NeedsToRun() => !ExecutedProgram.ScoringDone && Status == PerformanceStatus.Active && !HasEntryIrmDuringTeamEvent();

		private bool CheckEntryIrmDuringTeamEvent()
		{
			// The or-pattern ends before &&, so this reads as: entry status is one of the four
			// disqualified or withdrawn values, and scoring is not done. It then returns true only
			// if Status itself does not already carry one of those values.
			if (Entry.Status is EntryStatus.Disqualified or EntryStatus.DisqualifiedForUnsportsmanlike
				or EntryStatus.WithdrawnQualification or EntryStatus.WithdrawnFinal &&
			    !ExecutedProgram.ScoringDone)
				return !HasIrm();
			return false;
		}

		private bool CheckTeamIrm() => Entry.Status == EntryStatus.Disqualified ||
		                               Entry.Status == EntryStatus.DisqualifiedForUnsportsmanlike || IsTeamWithdrawn();

		private bool HasEntryIrmDuringTeamEvent() =>
			ParentSegment.ParentCategory.ParentEvent.IsTeamCompetition && CheckEntryIrmDuringTeamEvent();
	}
}
