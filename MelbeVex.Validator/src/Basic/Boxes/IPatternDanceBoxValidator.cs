/*
 * Supplies pattern dance rules, either all of them or those for one segment, and validates a unit
 * within a given segment.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Basic.Boxes;

public interface IPatternDanceBoxValidator
{
    IList<IPatternDanceRule> GetAllPatternDanceRules();

    IList<IPatternDanceRule> GetPatternDanceRules(Segment segment);

    bool Validate(Unit unit, Segment segment);
}
