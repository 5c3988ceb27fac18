/*
 * Declares operations that read XML text into lists of elements for a given season, read a version
 * string from it, and map element groups to strings.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Settings.Importer.Xml
{
	public interface IXmlImporter
	{
		string GetLegacyGroup(ElementGroup group);
		string ParseVersion(string xmlFileContent);
		IList<Element> ParseContent(string xmlFileContent, Season season);
		IList<Element> ParseCustomContent(string xmlFileContent, Season season);
	}
}
