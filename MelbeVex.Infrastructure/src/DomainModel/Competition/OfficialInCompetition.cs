/*
 * Plain persisted link putting one person in one official function for a competition setting.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Infrastructure.DomainModel.Competition;

public class OfficialInCompetition : DomainObject<int> {
    public virtual CompetitionSetting CompetitionSetting { get; set; }
    public virtual OfficialFunction Function { get; set; }
    public virtual Person Person { get; set; }
}
