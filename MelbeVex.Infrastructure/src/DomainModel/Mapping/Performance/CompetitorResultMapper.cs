/*
 * Maps CompetitorResult for NHibernate: a HighLow id, scalar columns, required entry and segment
 * links, an optional competitor, an embedded executed-program component and a one-to-one rank
 * record.
 */
using System;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Performance
{ 
	public class CompetitorResultMapper : ClassMapping<DomainModel.Performance.CompetitorResult>
	{
		public CompetitorResultMapper()
		{
			Id(result => result.Id,
				mapper => mapper.Generator(Generators.HighLow));
			// Shares its unique key name with the Segment_Id column below, so the database accepts
			// each start number only once per segment.
			Property(detail => detail.StartNumber, mapper => mapper.UniqueKey("CompetitorResult_Unique_Key"));
			Property(detail => detail.Status);
			Property(detail => detail.NoTimesCalculated);
			Property(detail => detail.CurrentPersonalBest);
			Property(detail => detail.CurrentSeasonBest);
			Property(detail => detail.ManuallyQualifiedForNextRound);

			ManyToOne(detail => detail.Entry,
				oneMapper =>
				{
					oneMapper.NotNullable(true);					
					oneMapper.Column("Entry_Id");
					oneMapper.Class(typeof(DomainModel.Competition.Entry));
				});
			
			
			ManyToOne(entryMapper => entryMapper.Competitor,
				oneMapper =>
				{
					// Competitor may be null; when set, it is loaded together with the result
					// rather than through a lazy proxy.
					oneMapper.NotNullable(false);
					oneMapper.Column("Competitor_Id");
					oneMapper.Lazy(LazyRelation.NoLazy);
				});

			Component(result => result.ExecutedProgram, mapper =>
			{
				mapper.Update(true);
				mapper.Insert(true);
			});
			
			ManyToOne(detail => detail.ParentSegment, oneMapper =>
			{
				oneMapper.UniqueKey("CompetitorResult_Unique_Key");
				oneMapper.NotNullable(true);
				oneMapper.Column("Segment_Id");
			});

			OneToOne(mapper => mapper.CompetitorResultRankLegacy, mapper =>
			{
				// Saving or deleting a result cascades to its rank record, and an orphaned rank
				// record is deleted.
				mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
				mapper.PropertyReference<DomainModel.Performance.CompetitorResult>(legacy => legacy.CompetitorResult);
			});
		}
	}
}
