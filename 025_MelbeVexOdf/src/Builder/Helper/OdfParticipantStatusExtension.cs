using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Odf.Builder.Helper;

/// <summary>
/// The participant status code of the feed for an accreditation status: the status name in upper
/// case words joined by underscores (NotParticipating gives NOT_PARTICIPATING), a cancelled
/// accreditation gives CANCEL.
/// </summary>
public static class OdfParticipantStatusExtension
{
    public static string GetParticipantStatus(this AccreditationStatus status)
    {
        if (status == AccreditationStatus.Canceled)
        {
            return "CANCEL";
        }

        var name = status.ToString();
        return string.Concat(name.Select((character, index) =>
            index > 0 && char.IsUpper(character) && !char.IsUpper(name[index - 1]) ? "_" + character : character.ToString())).ToUpperInvariant();
    }
}
