/*
 * Maps PdfMessageCompetition as a joined subclass whose table shares the parent row's key through
 * PDF_Id_Pk and adds competition columns.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Print
{
	public class PdfMessageCompetitionMapper : JoinedSubclassMapping<DomainModel.Print.PdfMessageCompetition>
    {
        public PdfMessageCompetitionMapper()
        {
			Key(mapper => mapper.Column("PDF_Id_Pk"));

			// CompetitionEventId is stored as a plain value, not as a mapped association.
			Property(x => x.CompetitionEventId,
				mapper => mapper.Column("CompetitionEvent_Id"));

			ManyToOne(x => x.CompetitionSetting, mapper =>
			{
				mapper.NotNullable(true);
				mapper.Column("CompetitionSetting_Id");
			});


		}

    }
}
