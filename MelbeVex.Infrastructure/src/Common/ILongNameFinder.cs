/*
 * Looks up a long name from an element abbreviation, resolved against a Segment or an
 * ElementGroup, from an Element, as a generated name for a group, or in Odf form for a segment.
 */
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common;
public interface ILongNameFinder
{
	string GetGeneratedLongName(string abbreviation, ElementGroup elementGroup);
	string GetLongNameFrom(string abbreviation, Segment segment);
	string GetLongNameFrom(string abbreviation, ElementGroup elementGroup);
	string GetLongNameFrom(Element element);
	string GetLongNameOdfFrom(string abbreviation, Segment segment);
}
