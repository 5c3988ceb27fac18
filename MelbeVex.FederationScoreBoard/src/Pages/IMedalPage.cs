/*
 * Builds PageData asynchronously from a category name, a Place value and the competitors to list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using ServiceContracts.ScoreBoard;

namespace MelbeVex.FederationScoreBoard.Pages
{
    public interface IMedalPage
    {
        Task<PageData> CreatePage(string categoryName, Place place, IEnumerable<Competitor> competitors);
    }
}
