/*
 * Turns a time string into PageData; MessageListener passes the running time, or an empty string
 * for a blank page.
 */
using System.Threading.Tasks;

namespace MelbeVex.FederationScoreBoard.Pages
{
    public interface ITimePage
    {
        Task<PageData> CreatePage(string timeString);
    }
}
