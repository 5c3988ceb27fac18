/*
 * Maps PdfMessage with a HighLow id, publishing metadata columns and the document content.
 */
using System;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Print
{
	public class PdfMessageMapper : ClassMapping<DomainModel.Print.PdfMessage>
    {
        public PdfMessageMapper()
        {
            Id(x => x.Id, mapper => mapper.Generator(Generators.HighLow));
			Property(x => x.OrisCode);		
			Property(x => x.PublishedState);
            Property(x => x.Version);
            Property(x => x.Correction);
            Property(x => x.CpContent, mapper =>
            {
                // A length of int.MaxValue keeps the schema from limiting content size; the
                // property is stored in the column named CpDocument.
                mapper.Length(int.MaxValue);
                mapper.Column("CpDocument");
            });
        }

    }
}
