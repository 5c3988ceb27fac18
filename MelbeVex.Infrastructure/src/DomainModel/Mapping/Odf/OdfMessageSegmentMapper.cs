/*
 * Maps the segment-linked message type as an NHibernate joined subclass, keeping only its segment
 * reference in its own table, keyed by the base row's Id.
 */
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Odf
{
	public class OdfMessageSegmentMapper : JoinedSubclassMapping<OdfMessageSegment>
	{
		public OdfMessageSegmentMapper()
		{
			Table("OdfMessageSegment");

			Key(mapper => mapper.Column("Id"));

			ManyToOne(message => message.Segment, mapper => mapper.Column("Segment_Id"));
		}
	}
}
