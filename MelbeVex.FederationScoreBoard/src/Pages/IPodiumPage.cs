/*
 * Builds PageData asynchronously from a category name and a sequence of CategoryRank entries.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelbeVex.Infrastructure.Common.Calculation;
using ServiceContracts.RunPerformance;

namespace MelbeVex.FederationScoreBoard.Pages
{
    public interface IPodiumPage
    {
        Task<PageData> CreatePage(string categoryName, IEnumerable<CategoryRank> competitors);
    }
}
