/*
 * Blocks assigning an official to a competition when that person's accreditation for the
 * competition is Canceled. The check returns an error Response in that case and null otherwise.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts;

namespace MelbeVex.CompetitionManagement.Services
{
    public static class OfficialAccreditationValidation
    {
        public const string CanceledOfficialCannotBeAssignedMessage =
            "This official has accreditation status Canceled for this competition. Change the accreditation status in People settings before assigning.";

        public static Response? ValidateOfficialNotCanceledForCompetition(Person person, CompetitionSetting competitionSetting)
        {
            var accreditation = person.GetAccreditation(competitionSetting);
            // A person with no accreditation for this competition setting passes. Only the
            // Canceled status produces an error, so callers must treat null as success.
            if (accreditation?.AccreditationStatus == AccreditationStatus.Canceled)
            {
                return new Response
                {
                    HasErrors = true,
                    ErrorMessage = CanceledOfficialCannotBeAssignedMessage
                };
            }

            return null;
        }
    }
}
