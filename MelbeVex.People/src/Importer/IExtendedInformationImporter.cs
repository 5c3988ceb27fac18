/*
 * Declares the reads an importer performs on a registered event XML element: club, coaches, entry
 * order, and music, planned elements and rhythms, each with separate free and short variants.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Athletes.PerformanceDetails;
using PlannedElement = ServiceContracts.Athletes.PerformanceDetails.PlannedElement;
using Rhythm = MelbeVex.Infrastructure.DomainModel.Performance.Rhythm;
using ServiceContracts.Settings;

namespace MelbeVex.People.Importer;

public interface IExtendedInformationImporter
{
    Club GetClub(XElement registeredEventNodes);
    string GetCoaches(XElement registeredEventNodes);
    int GetEntryOrder(XElement registeredEventNodes);
    Music GetMusicFree(XElement registeredEventNodes);
    Music GetMusicShort(XElement registeredEventNodes);
    /// <summary>
    /// Planned element reads take an ElementGroupDto beside the XML element; every other read needs
    /// only the element.
    /// </summary>
    IList<PlannedElement> GetPlannedElementsFree(XElement registeredEventNodes, ElementGroupDto elementGroupDto);
    IList<PlannedElement> GetPlannedElementsShort(XElement registeredEventNodes, ElementGroupDto elementGroupDto);
    ISet<Rhythm> GetRhythmsFree(XElement registeredEventNodes);
    ISet<Rhythm> GetRhythmsShort(XElement registeredEventNodes);
}
