/*
 * Maps the base message class and its columns for NHibernate, storing the message body as large
 * text in a column named differently from its property.
 */
using MelbeVex.Infrastructure.DomainModel.Odf;
using NHibernate;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Odf
{
	public class OdfMessageMapping : ClassMapping<OdfMessage>
	{
		public OdfMessageMapping()
		{
			// Hi/lo generation lets NHibernate assign ids from reserved blocks instead of querying
			// the database on every insert.
			Id(message => message.Id, mapper => mapper.Generator(Generators.HighLow));

			Property(message => message.Version);

			Property(
				message => message.MessageContent,
				mapper =>
				{
					mapper.Column("message");
					mapper.Type(NHibernateUtil.StringClob);
					mapper.Length(10000);
				});

			Property(message => message.OdfMessageType);

			Property(message => message.MessageIsPublished);

			Property(message => message.CreationStamp);
		}
	}
}
