/*
 * Maps ScoreboardCompetition for NHibernate: a HighLow-generated Id, a required link to
 * CompetitionSetting stored in column CompetitionSetting_Id, and the short, medium and long
 * scoreboard lengths as plain columns.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Scoreboard;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Scoreboard;

public class ScoreboardCompetitionMapping : ClassMapping<ScoreboardCompetition>
{
    public ScoreboardCompetitionMapping()
    {
        Id(competitor => competitor.Id, mapper => mapper.Generator(Generators.HighLow));
        ManyToOne(x => x.CompetitionSetting, mapper =>
        {
            // With the unique constraint each CompetitionSetting has at most one scoreboard row.
            mapper.Unique(true);
            mapper.NotNullable(true);
            mapper.Column("CompetitionSetting_Id");
        });

        Property(x => x.ScoreboardLengthShort);
        Property(x => x.ScoreboardLengthMedium);
        Property(x => x.ScoreboardLengthLong);
    }
}
