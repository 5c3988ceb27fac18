/*
 * Health-state timing settings; the defaults are a 100 ms timeout-check interval and a 50 ms
 * semaphore wait.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Models.ExternalServices
{
    public class HealthStateHandlerSettings
    {
        public TimeSpan TimeoutCheckInterval { get; set; } = TimeSpan.FromMilliseconds(100);
        public TimeSpan SemaphoreTimeout { get; set; } = TimeSpan.FromMilliseconds(50);
    }
}
