/*
 * Maps the category-linked message type as an NHibernate joined subclass, keeping only its
 * category reference in its own table, keyed by the base row's Id.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Odf
{
	public class OdfMessageCategoryMapper : JoinedSubclassMapping<OdfMessageCategory>
	{
		public OdfMessageCategoryMapper()
		{
			Table("OdfMessageCategory");

			Key(mapper => mapper.Column("Id"));

			ManyToOne(message => message.Category, mapper => mapper.Column("Category_Id"));
		}
	}
}
