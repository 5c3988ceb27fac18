/*
 * Parses an element abbreviation string into an int last digit, level and revolution, and into
 * skating or synchronized element types, with no-value checks by abbreviation and segment or by
 * Element.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common;

public interface ITypeFinder
{
	int GetLastDigitOf(string abbreviation);
	int GetLevel(string abbreviation);
	int GetRevolution(string abbreviation);
	SkatingElementType GetSkatingElementType(string abbreviation);
	SynchronizedSkatingElementType GetSynchronizedSkatingElementType(string abbreviation);
	bool IsNoValueElement(string abbreviation, Segment segment);
	bool IsNoValueElement(Element element);
}
