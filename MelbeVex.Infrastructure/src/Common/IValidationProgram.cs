/*
 * Validates a list of units, computes a decimal variety bonus over units, and looks up pattern
 * Dance entries singly by int id or as a list.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common;

public interface IValidationProgram
{
	Dance GetPatternDance(int danceId);
	IList<Dance> GetPatternDances();
	decimal GetVarietyBonus(IList<Unit> units);
	IList<Unit> Validate(IList<Unit> units);
}
