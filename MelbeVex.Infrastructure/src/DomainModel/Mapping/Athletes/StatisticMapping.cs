/*
 * Maps Statistic for NHibernate by code: a hi/lo key, ten season, personal-best and world-ranking
 * columns, and a required link to one competitor.
 */
namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes
{
    using NHibernate.Mapping.ByCode;
    using NHibernate.Mapping.ByCode.Conformist;

    using MelbeVex.Infrastructure.DomainModel.Athletes;

    /// <summary>
    /// NHibernate's automapping concept.
    /// </summary>
    public class StatisticMapping : ClassMapping<Statistic>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatisticMapping"/> class.
        /// </summary>
        public StatisticMapping()
        {
            Id(statistic => statistic.Id, mapper => mapper.Generator(Generators.HighLow));
            // Properties mapped without a mapper action take their column name and type from
            // NHibernate's conventions.
            Property(x => x.SeasonBestTotal);
            Property(x => x.SeasonBestShort);
            Property(x => x.SeasonBestFree);
            Property(x => x.PersonalBestTotal);
            Property(x => x.PersonalBestShort);
            Property(x => x.PersonalBestFree);
            Property(x => x.WorldRank);
            Property(x => x.WorldRankPoints);
            Property(x => x.WorldRankJunior);
            Property(x => x.WorldRankPointsJunior);
            ManyToOne(x => x.Competitor, mapper =>
            {
                // Unique together with NotNullable makes this link one-to-one in the schema: every
                // Statistic row names exactly one competitor, and no competitor can appear in two
                // Statistic rows.
                mapper.Unique(true);
                mapper.NotNullable(true);
                mapper.Column("Competitor_Id");
            });
        }
    }
}
