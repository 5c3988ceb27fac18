/*
 * Controls a clock: exposes its ClockType and running duration, resends to announcer and clock,
 * and stops by ClockType.
 */
using ServiceContracts.RunPerformance;
using System;

namespace MelbeVex.Infrastructure.Common.Clock;
public interface IClockManager
{
	ClockType ClockType { get; }
	TimeSpan GetCurrentRunningDuration();
	void ResendToAnnouncer();
	void ResendToClock();
	void Stop(ClockType clockType);
}
