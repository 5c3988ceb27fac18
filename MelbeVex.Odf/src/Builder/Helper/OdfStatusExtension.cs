/*
 * Converts an accreditation status into the short participant status code string through one
 * extension method built on a single switch.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Odf.Builder.Helper;

public static class OdfStatusExtension
{
    /// <summary>
    /// Unmapped statuses default to ACTIVE.
    /// </summary>
    public static string GetParticipantStatus(this AccreditationStatus accreditationStatus)
    {
        // Each case returns directly, so a matched status never reaches the fallback after the
        // switch.
        switch (accreditationStatus)
        {
            // Active and any unmapped value both produce ACTIVE, so the string alone cannot tell
            // them apart.
            case AccreditationStatus.Active: return "ACTIVE";
            case AccreditationStatus.Canceled: return "CANCEL";
            case AccreditationStatus.NotParticipating: return "NPR";
            case AccreditationStatus.Historical: return "HIS";
            case AccreditationStatus.Entered: return "ENT";
            case AccreditationStatus.Confirmed: return "CNF";
            case AccreditationStatus.LongList: return "LGL";
            case AccreditationStatus.EligibleForLar: return "LAR";
        }

        return "ACTIVE";
    }
}
