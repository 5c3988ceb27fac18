/*
 * A validation program that accepts every unit as it is and returns the same list unchanged,
 * marking nothing invalid.
 */
namespace MelbeVex.Validator.Basic;

using System.Collections.Generic;
using Infrastructure.Common;
using Infrastructure.DomainModel.Competition;
using Infrastructure.DomainModel.Performance;

public class AllValidValidationProgram(Segment segment)
    : ValidationProgram(segment), IValidationProgram
{
    public IList<Unit> Validate(IList<Unit> units)
    {
        return units;
    }
}
