/*
 * Asks the run segment to take an action, with an adjusted duration and a selection type. The
 * reply gives the next start list item, which may be any StartListItem subclass.
 */
namespace ServiceContracts.RunPerformance
{
    using System;
    using Publisher;

    public class ChangeSegmentStateRequest : Request
    {
        public RunSegmentActions Action { get; set; }

        public TimeSpan AdjustedDuration { get; set; }

        public StartListSelectionTypes SelectionType { get; set; }
    }

    public class ChangeSegmentStateResponse : Response
    {
        public StartListItem NextItem { get; set; }
    }
}
