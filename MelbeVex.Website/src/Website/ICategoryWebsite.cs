/*
 * Builds the page for one category id asynchronously and yields a WebsiteResult.
 */
using System.Threading.Tasks;

namespace MelbeVex.Website.Website;

public interface ICategoryWebsite
{
    Task<WebsiteResult> CreateCategoryWebsite(int categoryId);
}
