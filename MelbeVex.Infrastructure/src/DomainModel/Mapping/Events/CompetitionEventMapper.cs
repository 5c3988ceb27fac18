/*
 * Maps the CompetitionEvent entity onto the Competition table with NHibernate mapping-by-code: a
 * hi/lo identifier, scalar columns, two child collections keyed on Competition_Id, and a link to a
 * settings row through Setting_Id. The rules are only registered here and take effect when
 * NHibernate builds its configuration.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Events
{
    /// <summary>
    /// A mapper class for CompetitionEvent entity
    /// </summary>
    public class CompetitionEventMapper : ClassMapping<CompetitionEvent>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompetitionEventMapper"/> class.
        /// </summary>
        public CompetitionEventMapper()
        {
            Table("Competition");
            // Hi/lo lets NHibernate assign ids in memory before insert, without a database round
            // trip per row.
            Id(category => category.Id, mapper => mapper.Generator(Generators.HighLow));
            Property(competition => competition.IsTeamCompetition);
            Property(competition => competition.Name);
            Property(competition => competition.ShortName);
            Property(competition => competition.NumberQualifiedForTeams);
            // Only this property is declared non-nullable; the others keep NHibernate's default.
            Property(competition => competition.IsOpenDraw, mapper => mapper.NotNullable(true));
            Property(competition => competition.CustomSetupName);
            Property(competition => competition.ExternalCompetitionId);
            Set(category => category.Categories, mapper =>
            {
                mapper.Cascade(Cascade.All);
                // The order string holds raw SQL column names, so renaming those columns means
                // updating this string.
                mapper.OrderBy("SortOrder,Level,CustomLevelName,Type,CodeIndex");
                // Because the set is inverse, each category's own reference to its competition
                // sets Competition_Id.
                mapper.Inverse(true);
                mapper.Key(keyMapper =>
                {
                    keyMapper.Column("Competition_Id");
                    keyMapper.Update(true);
                    keyMapper.NotNullable(true);
                });
            }, relation => relation.OneToMany());

            Set(competition => competition.Ceremonies, mapper =>
            {
                mapper.Cascade(Cascade.All);
                mapper.OrderBy(x => x.StartDateTime);
                mapper.Inverse(true);
                mapper.Key(keyMapper =>
                {
                    keyMapper.Column("Competition_Id");
                    keyMapper.Update(true);
                    keyMapper.NotNullable(true);
                });
            }, relation => relation.OneToMany());
            
            ManyToOne(@event => @event.CompetitionSetting, mapper =>
            {
                mapper.Class(typeof(CompetitionSetting));
                // Cascade.All saves and deletes the setting together with the competition.
                mapper.Cascade(Cascade.All);
                mapper.Column("Setting_Id");
            });
        }
    }
}
