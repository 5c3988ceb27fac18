/*
 * Parses an initial-download XML document into couple import records for the given competition
 * event.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.People.Importer
{
    public interface ICouplesFromInitialDownload
    {
        IEnumerable<ImportInformationCouple> Parse(CompetitionEvent competitionEvent, XDocument document);
    }
}
