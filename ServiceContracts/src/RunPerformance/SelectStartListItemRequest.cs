/*
 * Selects a start list entry by competitor id and order id, along with a selection type.
 */
namespace ServiceContracts.RunPerformance
{
    public class SelectStartListItemRequest : Request
    {
        public int CompetitorId { get; set; }
        public int OrderId { get; set; }
        public StartListSelectionTypes SelectionType { get; set; }
    }
}
