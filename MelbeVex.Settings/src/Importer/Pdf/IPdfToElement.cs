/*
 * Contract that extracts a list of Element objects from a text string.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Settings.Importer.Pdf
{
    public interface IPdfToElement
    {
        List<Element> GetElementsFrom(string text);
    }
}
