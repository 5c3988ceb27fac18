/*
 * Maps TeamRankLegacy to the TeamRankLegacy table through NHibernate mapping by code. Ids are
 * generated with hi/lo. The total rank and total sort order are plain columns, both overall and
 * after each short and free segment per discipline, alongside a FinalReached flag. A required
 * many-to-one link to the team is held in the Competitor_Id_Pk column.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes
{
    public class TeamRankLegacyMapping : ClassMapping<TeamRankLegacy>
    {
        public TeamRankLegacyMapping()
        {
            Table("TeamRankLegacy");

            // Hi/lo lets NHibernate assign ids from reserved blocks before the insert, instead of
            // reading identity values back from the database.
            Id(timeSetting => timeSetting.Id, mapper => mapper.Generator(Generators.HighLow));

            Property(team => team.TotalRank);
            Property(team => team.TotalSortOrder);
            Property(team => team.TotalRankAfterLadiesShort);
            Property(team => team.TotalRankAfterMenShort);
            Property(team => team.TotalRankAfterPairsShort);
            Property(team => team.TotalRankAfterIceDanceShort);
            Property(team => team.TotalRankAfterLadiesFree);
            Property(team => team.TotalRankAfterMenFree);
            Property(team => team.TotalRankAfterPairsFree);
            Property(team => team.TotalRankAfterIceDanceFree);
            Property(team => team.TotalSortOrderAfterLadiesShort);
            Property(team => team.TotalSortOrderAfterMenShort);
            Property(team => team.TotalSortOrderAfterPairsShort);
            Property(team => team.TotalSortOrderAfterIceDanceShort);
            Property(team => team.TotalSortOrderAfterLadiesFree);
            Property(team => team.TotalSortOrderAfterMenFree);
            Property(team => team.TotalSortOrderAfterPairsFree);
            Property(team => team.TotalSortOrderAfterIceDanceFree);
            Property(team => team.FinalReached);
            
            // NotNullable makes the team reference mandatory in the generated schema. Class fixes
            // the target entity to Team.
            ManyToOne(entryMapper => entryMapper.Team,
                                               oneMapper =>
                                                   {
                                                       oneMapper.NotNullable(true);
                                                       oneMapper.Column("Competitor_Id_Pk");
                                                       oneMapper.Class(typeof (Team));
                                                   });

        }
    }
}
