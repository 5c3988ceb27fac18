/*
 * Turns a couple into two-member arrays of athlete result records in three shapes, with the lady
 * always first and the man second. Each record takes its Code from the member's accreditation for
 * the event's competition setting, and Bib is always null. GetTeamEntryMember and
 * GetTeamOfTeamMember also carry a description with name, gender and organisation. GetTeamMember
 * carries only code and order, and GetTeamOfTeamMember sets no Order at all.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements {
    public class TeamOfTeamAthleteResult : ITeamOfTeamAthleteResult {
        /// <summary>
        /// Must be set before GetTeamEntryMember or GetTeamOfTeamMember is called, since both map
        /// each member's Gender through it; GetTeamMember does not use it.
        /// </summary>
        public IGenderShortNames GenderNames { get; set; }

        /// <summary>
        /// Full records for a team entry: code, order and description for both partners.
        /// </summary>
        public athleteResultsType[] GetTeamEntryMember(Couple couple, CompetitionEvent competitionEvent) {
            var teamEntries = new List<athleteResultsType>();

            // Code is null when the lady has no accreditation for this competition setting, and
            // Organisation is null when she has no nation; Lady itself is not null-checked.
            var lady = new athleteResultsType {
                Code = couple.Lady.GetAccreditation(competitionEvent.CompetitionSetting)?.AccreditationId,
                Order = "1",
                Description = new athleteDescriptionType {
                    GivenName = couple.Lady.FirstName,
                    FamilyName = couple.Lady.LastName,
                    Gender = GenderNames.GetPersonGender(couple.Lady.Gender),
                    Organisation = couple.Lady.Nation?.NocCode
                },
                Bib = null
            };

            // Same shape as the lady's record, with Order "2" so the man always ranks after her.
            var man = new athleteResultsType {
                Code = couple.Man.GetAccreditation(competitionEvent.CompetitionSetting)?.AccreditationId,
                Order = "2",
                Description = new athleteDescriptionType {
                    GivenName = couple.Man.FirstName,
                    FamilyName = couple.Man.LastName,
                    Gender = GenderNames.GetPersonGender(couple.Man.Gender),
                    Organisation = couple.Man.Nation?.NocCode
                },
                Bib = null
            };

            // The order of these adds fixes the array layout: index 0 is the lady, index 1 the
            // man.
            teamEntries.Add(lady);
            teamEntries.Add(man);

            return teamEntries.ToArray();
        }

        /// <summary>
        /// Lightweight composition with only code and order per member, no description.
        /// </summary>
        public teamofteamsathleteResultsType[] GetTeamMember(Couple couple, CompetitionEvent competitionEvent) {
            var teamMemberCompositions = new List<teamofteamsathleteResultsType>();
            var lady = new teamofteamsathleteResultsType {
                Code = couple.Lady.GetAccreditation(competitionEvent.CompetitionSetting)?.AccreditationId,
                Bib = null,
                Order = "1"
            };

            var man = new teamofteamsathleteResultsType {
                Code = couple.Man.GetAccreditation(competitionEvent.CompetitionSetting)?.AccreditationId,
                Bib = null,
                Order = "2"
            };

            teamMemberCompositions.Add(lady);
            teamMemberCompositions.Add(man);

            return teamMemberCompositions.ToArray();
        }

        /// <summary>
        /// Like GetTeamEntryMember but in the team-of-teams type and without Order, so member
        /// position is given only by array order.
        /// </summary>
        public teamofteamsathleteResultsType[] GetTeamOfTeamMember(Couple couple, CompetitionEvent competitionEvent) {
            var teamMemberCompositions = new List<teamofteamsathleteResultsType>();

            var lady = new teamofteamsathleteResultsType {
                Code = couple.Lady.GetAccreditation(competitionEvent.CompetitionSetting)?.AccreditationId,
                Description = new athleteDescriptionType {
                    GivenName = couple.Lady.FirstName,
                    FamilyName = couple.Lady.LastName,
                    Gender = GenderNames.GetPersonGender(couple.Lady.Gender),
                    Organisation = couple.Lady.Nation?.NocCode
                },
                Bib = null
            };

            var man = new teamofteamsathleteResultsType {
                Code = couple.Man.GetAccreditation(competitionEvent.CompetitionSetting)?.AccreditationId,
                Description = new athleteDescriptionType {
                    GivenName = couple.Man.FirstName,
                    FamilyName = couple.Man.LastName,
                    Gender = GenderNames.GetPersonGender(couple.Man.Gender),
                    Organisation = couple.Man.Nation?.NocCode
                },
                Bib = null
            };

            teamMemberCompositions.Add(lady);
            teamMemberCompositions.Add(man);

            return teamMemberCompositions.ToArray();
        }
    }
}
