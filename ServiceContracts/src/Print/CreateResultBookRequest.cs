/*
 * Requests a result book for one competition event, named by its Identifier.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Print
{
    public class CreateResultBookRequest : Request
    {
        public Identifier CompetitionEventId { get; set; }
    }
}
