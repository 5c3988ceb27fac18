/*
 * Contract that turns a sequence of Element objects for a given Season into an XML document list.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Settings.Exporter
{
    public interface IElementToIsuCalcFs
    {
        XDocument CreateList(IEnumerable<Element> input, Season season);
    }
}
