/*
 * Parses an XML document into couple import records for the given competition event, using an
 * entries-based source.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.People.Importer
{
    public interface IEntriesCouplesFromInitialDownload
    {
        IEnumerable<ImportInformationCouple> Parse(CompetitionEvent competitionEvent, XDocument document);
    }
}
