/*
 * Lists a couple's coaches as team officials for one competition setting, numbering them from 1 in
 * the order of couple.Coaches.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements {
    public class TeamOfficials : ITeamOfficials {
        public teamOfficialType[] GeTeamOfficials(Couple couple, CompetitionSetting competitionSetting) {
            // With no coach list or no coaches the result is null, while coaches that all lack an
            // accreditation give an empty array.
            if (couple.Coaches == null || couple.Coaches.Count == 0)
                return null;

            var list = new List<teamOfficialType>();
            var order = 1;

            foreach (var coach in couple.Coaches) {
                // A coach without an accreditation for this setting is skipped and uses no order
                // number: three coaches where the second lacks one yield orders 1 and 2.
                if (coach.Accreditations.ContainsKey(competitionSetting)) {
                    var teamOfficial = new teamOfficialType {
                        Code = coach.GetAccreditation(competitionSetting)?.AccreditationId,
                        Function = coach.GetAccreditation(competitionSetting)?.MainFunctionId,
                        Order = order++,
                        OrderSpecified = true
                    };

                    list.Add(teamOfficial);
                }
            }

            return list.ToArray();
        }
    }
}
