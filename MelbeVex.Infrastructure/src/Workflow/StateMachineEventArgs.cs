/*
 * Payload for workflow state-machine transitions, describing either a competitor's result or a
 * non-competitor time entry within a segment. Segment, OrderId and Publish are fixed at
 * construction. The result, scored flag, ice resurfacing count, adjusted duration and time-entry
 * type can be set afterwards.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;

namespace MelbeVex.Infrastructure.Workflow
{
    public class StateMachineEventArgs
    {
        /// <summary>
        /// A null result leaves Segment, CompetitorResult and TimeEntryType null and HasScored
        /// false. Otherwise the segment comes from the result's parent segment and the type becomes
        /// Competitor.
        /// </summary>
        public StateMachineEventArgs(CompetitorResult competitorResult, int orderId, bool publish = true)
        {
            OrderId = orderId;
            Publish = publish;

            if (competitorResult != null)
            {
                // A missing executed program counts as not scored.
                this.HasScored = competitorResult.ExecutedProgram?.ScoringDone ?? false;
                this.CompetitorResult = competitorResult;
                this.Segment = competitorResult.ParentSegment;
                this.TimeEntryType = TimeEntry.Types.Competitor;
            }
        }

        public StateMachineEventArgs(TimeEntry.Types type, int orderId)
        {
            this.TimeEntryType = type;
            this.OrderId = orderId;
        }

        /// <summary>
        /// Chains to the segment constructor because Segment has only a getter and can be assigned
        /// only during construction.
        /// </summary>
        public StateMachineEventArgs(TimeEntry.Types type, Segment segment, int orderId)
            : this(segment)
        {
            this.TimeEntryType = type;
            this.OrderId = orderId;
        }

        public StateMachineEventArgs()
        {
        }

        public StateMachineEventArgs(Segment segment)
        {
            Segment = segment;
        }

        public TimeSpan AdjustedDuration { get; set; }
        public CompetitorResult CompetitorResult { get; set; }
        public bool HasScored { get; set; }
        public int NumberIceResurfacing { get; set; }
        /// <summary>
        /// Stays 0 for the parameterless and segment-only constructors.
        /// </summary>
        public int OrderId { get; }
        /// <summary>
        /// Only the first constructor can set this to false, and every other constructor keeps
        /// true.
        /// </summary>
        public bool Publish { get; } = true;
        public Segment Segment { get; }
        public TimeEntry.Types? TimeEntryType { get; set; }
    }
}
