/*
 * Builds a page asynchronously that takes no id, yielding a WebsiteResult.
 */
using System.Threading.Tasks;

namespace MelbeVex.Website.Website;

public interface IIndexWebsite
{
    Task<WebsiteResult> CreateWebsite();
}
