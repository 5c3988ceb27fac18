/*
 * Parses an initial-download XML document into synchronized team import records for the given
 * competition event.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.People.Importer
{
    public interface ISynchronizedTeamFromInitialDownload
    {
        IEnumerable<ImportInformationSynchronizedTeam> Parse(CompetitionEvent competitionEvent, XDocument document);
    }
}
