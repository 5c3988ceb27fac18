/*
 * Plain payload for ClockChanged: clock type, a running flag, and the running time as text, as a
 * TimeSpan and as ticks.
 */
using System;
using ServiceContracts.RunPerformance;

namespace MelbeVex.Infrastructure.Event.Clock;

public class ClockInformation
{
    public ClockType ClockType { get; set; }

    public bool IsRunning { get; set; }

    public string RunningTime { get; set; }

    public TimeSpan RunningTimeSpan { get; set; }

    public long Ticks { get; set; }
}
