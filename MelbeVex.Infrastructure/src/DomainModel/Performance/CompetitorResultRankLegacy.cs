/*
 * Holds the scores, rank, sort order, team points and qualification mark of one CompetitorResult.
 * Rank, sort order and qualification mark are each kept twice, once as an Internal value and once
 * as a plain one.
 */
using MelbeVex.Infrastructure.BasicComponents;

using System.Collections.Generic;

namespace MelbeVex.Infrastructure.DomainModel.Performance
{
	public class CompetitorResultRankLegacy : DomainObject<int>
	{
		public virtual CompetitorResult CompetitorResult { get; set; }

		public virtual decimal ComponentScore { get; set; }

		public virtual decimal DeductionScore { get; set; }

		public virtual decimal ElementScore { get; set; }

		public virtual MelbeVex.Infrastructure.BasicComponents.QualificationMark InternalQualifiedForNextRound { get; set; }

		public virtual int InternalRank { get; set; }

		public virtual int InternalSortOrder { get; set; }

		public virtual MelbeVex.Infrastructure.BasicComponents.QualificationMark QualifiedForNextRound { get; set; }

		public virtual int Rank { get; set; }

		/// <summary>
		/// Starts as an empty dictionary, so a new instance can take per-component values without a
		/// null check.
		/// </summary>
		public virtual IDictionary<SkatingComponent, decimal> SkatingComponents { get; set; } = new Dictionary<SkatingComponent, decimal>();

		public virtual int SortOrder { get; set; }

		public virtual int TeamPoints { get; set; }

		public virtual decimal TotalScore { get; set; }
	}
}
