/*
 * Maps event and person genders to one-letter codes: an event gender gives W, M or the fallback X,
 * and a person gender gives only F or M.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Odf.Builder.Helper;

public class GenderShortNames : IGenderShortNames
{
    public string GetEventGender(EventGender gender)
    {
        switch (gender)
        {
            case EventGender.Lady:
                return "W";
            case EventGender.Man:
                return "M";
            default:
                return "X";
        }
    }

    public string GetPersonGender(Gender gender)
    {
        // Any value other than Female, including an unset one, yields M.
        return gender == Gender.Female
                               ? "F"
                               : "M";
    }
}
