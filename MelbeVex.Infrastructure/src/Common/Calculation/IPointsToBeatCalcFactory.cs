/*
 * Factory contract: Create builds an IPointsToBeatCalc for a Category and Segment, and Dispose
 * takes it back.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common.Calculation;

public interface IPointsToBeatCalcFactory
{
	IPointsToBeatCalc Create(Category category, Segment segment);
	void Dispose(IPointsToBeatCalc calc);
}
