using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Odf.Builder.Helper;

public static class OdfStatusExtension
{
    /// <summary>
    /// Unmapped statuses default to ACTIVE.
    /// </summary>
    public static string GetParticipantStatus(AccreditationStatus accreditationStatus)
    {
        switch (accreditationStatus)
        {
            case AccreditationStatus.Active: return "ACTIVE";
            case AccreditationStatus.CancelW: return "CANCEL";
            case AccreditationStatus.NotPresent: return "NPR";
            case AccreditationStatus.Withdrawn: return "HIS";
            case AccreditationStatus.NotEntered: return "ENT";
            case AccreditationStatus.Confirmed: return "CNF";
            case AccreditationStatus.Locally: return "LGL";
            case AccreditationStatus.Alternate: return "LAR";
        }

        return "ACTIVE";
    }
}
