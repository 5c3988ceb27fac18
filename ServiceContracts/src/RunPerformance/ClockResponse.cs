/*
 * Reports judgement, performance and warmup times with the selected clock; overtime flags exist
 * only for performance and warmup.
 */
namespace ServiceContracts.RunPerformance
{
    using System;

    public class ClockResponse : Response
    {
        public TimeSpan JudgementTime { get; set; }

        public TimeSpan PerformanceTime { get; set; }

        public bool PerformanceOverTime { get; set; }

        public ClockType SelectedClock { get; set; }

        public TimeSpan WarmupTime { get; set; }

        public bool WarmupOverTime { get; set; }
    }
}
