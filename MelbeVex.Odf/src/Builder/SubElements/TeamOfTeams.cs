/*
 * Builds a team-of-teams composition entry for one couple. The team record takes the given order,
 * a code from the inherited GetCode for the couple, and a description from CompetitorDescription.
 * It then gets a composition of the two partners, each coded through GetCode and described through
 * AthleteDescription, with the lady at Order "1" and the man at Order "2".
 */
using System.Collections.Generic;
using AutoMapper.Configuration;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements {
    public class TeamOfTeams : SubElementBase, ITeamOfTeams {
        /// <summary>
        /// AthleteDescription and CompetitorDescription must both be set before CreateTeam is
        /// called.
        /// </summary>
        public IAthleteDescription AthleteDescription { get; set; }

        public ICompetitorDescription CompetitorDescription { get; set; }

        public TeamOfTeams(OdfMessageParameter odfMessageParameter) : base(odfMessageParameter) { }

        public teamofteamscompositionType CreateTeam(Couple couple, int order,
            CompetitionSetting competitionSetting) {
            // Setting OrderSpecified follows the XmlSerializer Specified pattern, so Order is
            // written even when order is 0.
            var team = new teamofteamscompositionType {
                Order = order,
                OrderSpecified = true,
                Code = GetCode(couple, competitionSetting),
                Description = CompetitorDescription.GetCompetitorDescription(couple),
                Bib = null
            };
            var teamMember = new List<teamofteamsathleteResultsType>();

            var ladyMember = new teamofteamsathleteResultsType {
                Code = GetCode(couple.Lady, competitionSetting),
                Order = "1",
                Description = AthleteDescription.GetAthleteDescription(couple.Lady),
                Bib = null
            };
            teamMember.Add(ladyMember);

            var manMember = new teamofteamsathleteResultsType {
                Code = GetCode(couple.Man, competitionSetting),
                Order = "2",
                Description = AthleteDescription.GetAthleteDescription(couple.Man),
                Bib = null
            };
            teamMember.Add(manMember);
            // Composition is assigned only after both members are added, so it always holds
            // exactly two entries.
            team.Composition = teamMember.ToArray();

            return team;
        }
    }
}
