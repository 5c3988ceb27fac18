/*
 * ShowName publishes a ResultChanged event with ResultType.ShowName, the competitor result id and
 * its parent segment id through the Prism event aggregator. It then returns the competitor's name
 * and NOC code.
 */
namespace MelbeVex.RunSegment.Helpers
{
    using Prism.Events;
    using MelbeVex.Infrastructure.DomainModel.Performance;
    using MelbeVex.Infrastructure.Event.Results;
    using ServiceContracts.RunPerformance;
    using MelbeVex.Infrastructure.Event;

    public class ShowNameHelper : IShowNameHelper
    {
        public IEventAggregator EventAggregator { get; set; }

        public ShowNameResponse ShowName(CompetitorResult competitorResult)
        {
            var resultResultChanged = new ResultInformation
            {
                Result = ResultType.ShowName,
                CompetitorResultId = competitorResult.Id,
                SegmentId = competitorResult.ParentSegment.Id
            };

            // The event is published before the response is built, so subscribers are notified
            // even if reading the name afterwards fails.
            this.EventAggregator.GetEvent<ResultChanged>().Publish(resultResultChanged);

            var showNameResponse = new ShowNameResponse
            {
                Name = competitorResult.Entry.Competitor.GetName(),
                Noc = competitorResult.Entry.Competitor.GetNocCode()
            };

            return showNameResponse;
        }
    }
}
