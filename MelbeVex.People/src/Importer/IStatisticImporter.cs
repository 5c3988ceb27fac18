/*
 * Builds a Statistic from a single XML element of registered event nodes.
 */
using System.Xml.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.People.Importer
{
    public interface IStatisticImporter
    {
        Statistic GetStatistic(XElement registeredEventNodes);
    }
}
