/*
 * Parses an XML document directly into Person domain objects, with no competition event involved.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.People.Importer
{
    public interface IPeopleFromIsuCalc
    {
        IEnumerable<Person> Parse(XDocument document);
    }
}
