/*
 * Parses an initial-download XML document into person import records for the given competition
 * event.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.People.Importer
{
    public interface IPeopleFromInitialDownload
    {
        IEnumerable<ImportInformationPerson> Parse(CompetitionEvent competitionEvent, XDocument document);
    }
}
