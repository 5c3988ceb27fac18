namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes
{
    using NHibernate.Mapping.ByCode;
    using NHibernate.Mapping.ByCode.Conformist;

    using MelbeVex.Infrastructure.DomainModel.Athletes;

    /// <summary>
    /// Joined subclass on person.
    /// </summary>
    public class SingleMapping : JoinedSubclassMapping<Single>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SingleMapping"/> class.
        /// </summary>
        public SingleMapping()
        {
            // The joined table shares its key with the base table through "Competitor_Id_Pk".
            Key(mapper => mapper.Column("Competitor_Id_Pk"));
            // Saving, updating or deleting a single cascades to its person, and the unique
            // constraint lets one person back only one single.
            ManyToOne(x => x.Person, map =>
            {
                map.Cascade(Cascade.All);
                map.NotNullable(true);
                map.Column("Person_Id");
                map.Unique(true);
            });
        }
    }
}
