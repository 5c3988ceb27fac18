/*
 * Maps PdfMessageSegment as a joined subclass keyed by PDF_Id_Pk, adding a link to its Segment
 * through Segment_Id.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Print
{
    public class PdfMessageSegmentMapper : JoinedSubclassMapping<DomainModel.Print.PdfMessageSegment>
    {
        public PdfMessageSegmentMapper()
        {
            Key(mapper => mapper.Column("PDF_Id_Pk"));
            ManyToOne(x => x.Segment, mapper =>
            {
                // A row cannot be saved without a segment.
                mapper.NotNullable(true);
				mapper.Column("Segment_Id");
            });
 
		}

    }
}
