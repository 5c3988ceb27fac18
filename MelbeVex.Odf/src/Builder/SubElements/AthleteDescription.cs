/*
 * Maps a domain Person into the schema's athlete and coach description elements, and turns a
 * competitor's coaches into an array of coach entries. Coaches builds each coach entry itself and
 * hands the personal details to the injected CoachDescription, which uses the injected gender-name
 * lookup. AthleteDescription also needs the date formatter. All collaborators are set through
 * properties and must be assigned before the Get methods are called.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
    /// <summary>
    /// The OdfMessageType attribute ties this description to the result, ranking, medallist and
    /// cumulative-result document types.
    /// </summary>
    [OdfMessageType(documentTypeType.DT_RESULT,
          documentTypeType.DT_RANKING,
          documentTypeType.DT_MEDALLISTS,
          documentTypeType.DT_CUMULATIVE_RESULT,
          documentTypeType.DT_MEDALLISTS_DISCIPLINE)]
    public class AthleteDescription : IAthleteDescription
    {
        /// <summary>
        /// Gets or sets the NameOfGender.
        /// </summary>
        public IGenderShortNames GenderNames { get; set; }

        /// <summary>
        /// Gets or sets the OdfDateTimeFormatter.
        /// </summary>
        public IOdfDateTimeFormatter OdfDateTimeFormatter { get; set; }

        /// <summary>
        /// Returns a new AthleteDescription.
        /// </summary>
        /// <returns>AthleteDescription</returns>
        public athleteDescriptionType GetAthleteDescription(Person person)
        {
            // A missing birth date is left out rather than formatted.
            var athleteDescription = new athleteDescriptionType
            {
                GivenName = person.FirstName,
                FamilyName = person.LastName,
                Gender = GenderNames.GetPersonGender(person.Gender),
                Organisation = person.Nation?.NocCode
            };

            if (person.BirthDate.HasValue)
            {
                athleteDescription.BirthDate = OdfDateTimeFormatter.GetOdfDate(person.BirthDate.Value);
            }

            var athleteIfId = person.FederationId;
            // A null or empty federation id leaves IFId unset rather than writing an empty value.
            if (!string.IsNullOrEmpty(athleteIfId))
            {
                athleteDescription.IFId = athleteIfId;
            }

            return athleteDescription;
        }
    }

    public class CoachDescription : ICoachDescription
    {
        /// <summary>
        /// Gets or sets the NameOfGender.
        /// </summary>
        public IGenderShortNames GenderNames { get; set; }

        /// <summary>
        /// Returns a new CoachDescription.
        /// </summary>
        /// <returns>CoachDescription</returns>
        public coachDescriptionType GetCoachDescription(Person person)
        {
            // Nationality takes the nation's long name, unlike the athlete's Organisation, which
            // takes the NOC code. A person without a nation gets null here, and Bib is always
            // null.
            var coachDescription = new coachDescriptionType
            {
                GivenName = person.FirstName,
                FamilyName = person.LastName,
                Gender = GenderNames.GetPersonGender(person.Gender),
                Nationality = person.Nation?.LongName,
                Bib = null
            };

            return coachDescription;
        }
    }

    public class Coaches : ICoaches
    {
        /// <summary>
        /// Gets or sets the CoachDescription.
        /// </summary>
        public ICoachDescription CoachDescription { get; set; }

        /// <summary>
        /// Returns an array of all coaches of a competitor.
        /// </summary>
        /// <returns>coachType[] or null</returns>
        public coachType[] GetCoaches(Infrastructure.DomainModel.Athletes.Competitor competitor, CompetitionEvent competitionEvent)
        {
            // Returns null rather than an empty array when the competitor is null, has no coach
            // list, or has an empty one.
            if (competitor?.Coaches == null || competitor.Coaches.Count == 0)
            {
                return null;
            }


            var odfCoaches = new System.Collections.Generic.List<coachType>();
            // Order numbers start at 1 and follow the enumeration order of competitor.Coaches.
            var coachOrder = 1;
            foreach (var coach in competitor.Coaches)
            {
                // Code is the coach's accreditation id for this event's competition setting. If
                // GetAccreditation finds none, Code stays null.
                var odfCoach = new coachType
                {
                    Code = coach.GetAccreditation(competitionEvent.CompetitionSetting)?.AccreditationId,
                    Function = "COACH",
                    Bib = null
                };
                // Order is written only when there are two or more coaches. For example, three
                // coaches get "1", "2" and "3", while a lone coach gets no Order at all.
                if (competitor.Coaches.Count > 1)
                {
                    odfCoach.Order = coachOrder.ToString();
                }

                odfCoach.Description = CoachDescription.GetCoachDescription(coach);
                odfCoaches.Add(odfCoach);
                coachOrder++;
            }

            return odfCoaches.ToArray();
        }
    }
}
