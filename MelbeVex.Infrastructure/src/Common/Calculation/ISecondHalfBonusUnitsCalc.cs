/*
 * Returns Unit-to-bool key-value pairs computed from a collection of units and the Segment they
 * belong to.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common.Calculation;
public interface ISecondHalfBonusUnitsCalc
{
	IEnumerable<KeyValuePair<Unit, bool>> GetSecondHalfBonusUnits(ICollection<Unit> units, Segment segment);
}
