/*
 * Parses element XML content for a Season into lists of Element, either standard or custom, reads
 * a version string from the same content, converts a single ImportElement into an Element or into
 * nullable element types, and maps an ElementGroup to a string.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common;

public interface IXmlImporter
{
	Element ConvertToElement(ImportElement importElement, Season season, bool calculateSov);
	SkatingElementType? GetElementType(ImportElement importElement, bool isCustom);
	string GetLegacyGroup(ElementGroup group);
	SynchronizedSkatingElementType? GetSynchronizedElementType(ImportElement importElement, bool isCustom);
	IList<Element> ParseContent(string xmlFileContent, Season season);
	IList<Element> ParseCustomContent(string xmlFileContent, Season season);
	string ParseVersion(string xmlFileContent);
}
