/*
 * Contract for a transient builder that turns an rsc34 string into a group string.
 */
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.ServiceContract.Interfaces
{
    public interface IGroupFromRscBuilder : ITransientBuilder
    {
        string BuildGroup(string rsc34);
    }
}
