/*
 * Maps PdfMessageCategory as a joined subclass, whose own table adds a required category to the
 * base row.
 */
namespace MelbeVex.Infrastructure.DomainModel.Mapping.Print
{
    using MelbeVex.Infrastructure.DomainModel.Competition;
    using MelbeVex.Infrastructure.DomainModel.Print;

    using NHibernate.Mapping.ByCode;
    using NHibernate.Mapping.ByCode.Conformist;

    public class PdfMessageCategoryMapper : JoinedSubclassMapping<PdfMessageCategory>
    {
        public PdfMessageCategoryMapper()
        {
            // PDF_Id_Pk is this table's key and also the join to the matching base-table row.
            Key(mapper => mapper.Column("PDF_Id_Pk"));

            ManyToOne(
                x => x.Category,
                mapper =>
                    {
                        // A row cannot be saved without a category in Category_Id.
                        mapper.NotNullable(true);
                        mapper.Column("Category_Id");
                    });
        }
    }
}
