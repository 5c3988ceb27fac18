/*
 * Runs timers on Linux through libc timerfd descriptors, and the descriptor number serves as the
 * timer id throughout. SetTimer creates a monotonic timerfd, records a cancellation token source
 * under its id, queues a thread-pool worker and then arms the timer. Each worker blocks in read on
 * its descriptor and invokes the callback after each expiry; a worker that is not periodic stops
 * after the first expiry. KillTimer cancels the token, removes the entry, forces one last expiry
 * to wake the worker and closes the descriptor.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.Services.Internal;

internal class LinuxLifeTimeTimer : ILifeTimeTimer
{
    /// <summary>
    /// Maps each timer id to the token source that stops its worker, and is reached from SetTimer,
    /// KillTimer and pool workers on different threads.
    /// </summary>
    private readonly ConcurrentDictionary<uint, CancellationTokenSource> _cancellationTokens = new();

    private readonly ILoggingManager _loggingManager;

    #region Ctor

    internal LinuxLifeTimeTimer(ILoggingManager loggingManager)
    {
        _loggingManager = loggingManager;
    }

    #endregion

    #region public methods

    /// <summary>
    /// lifeTimeMs is converted to microseconds in uint arithmetic, so 250 becomes 250000, and
    /// values above 4294967 no longer fit.
    /// </summary>
    public uint SetTimer(uint lifeTimeMs, TimeCallBack callback, IntPtr dwUser, bool periodic = false)
    {
        // Flags 0 create a blocking descriptor, so the worker's read waits until the timer
        // expires.
        var timerId = NativeMethods.TimerCreate(NativeMethods.ClockIds.CLOCK_MONOTONIC, 0);

        // A failure is logged and the id cast from -1, uint.MaxValue, is returned without starting
        // a worker.
        if (timerId == -1)
        {
            _loggingManager.DefaultLoggingApplicationHandler.Error($"Unable to create timer, errno = {Marshal.GetLastWin32Error()}");
            return (uint)timerId;
        }

        // The entry must exist before the worker runs, because Scheduler returns at once when it
        // finds no token source for its id.
        _cancellationTokens[(uint)timerId] = new CancellationTokenSource();

        SchedulerState state = new()
        {
            TimerId = (uint)timerId,
            Periodic = periodic,
            Callback = callback,
            DwUser = dwUser
        };

        // Queuing the worker before arming does no harm: a new timerfd is disarmed, so its read
        // blocks until SetFrequency sets it.
        ThreadPool.QueueUserWorkItem(Scheduler, state);

        // A lifeTimeMs of 0 yields a zero it_value, which leaves the timerfd disarmed and the
        // worker blocked until KillTimer.
        SetFrequency(lifeTimeMs * 1000, timerId);

        return (uint)timerId;
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for an id that is not registered, such as
    /// a second KillTimer for the same id or the uint.MaxValue returned after a failed create.
    /// </summary>
    public void KillTimer(uint timerId)
    {
        // Cancelling before the forced expiry below makes the woken worker skip the callback and
        // leave its loop.
        _cancellationTokens[timerId]?.Cancel();
        
        _cancellationTokens.TryRemove(timerId, out _);

        // A zero interval with a 1 ns value makes the timerfd expire once more, so a worker blocked
        // in read wakes up, sees the cancellation and exits.
        NativeMethods.ITimerspec newTimerSpec = new()
        {
            ItInterval = new NativeMethods.Timespec()
            {
                TvSec = 0,
                TVNsec = 0
            },
            ItValue = new NativeMethods.Timespec()
            {
                TvSec = 0,
                TVNsec = 1
            }
        };

        NativeMethods.TimerSetTime((int)timerId, 0, newTimerSpec, null);

        NativeMethods.Close((int)timerId);
    }

    #endregion

    #region private methods

    private void Scheduler(object state)
    {
        if (state is not SchedulerState schedulerState)
        {
            return;
        }

        // If KillTimer removed the entry before this worker started, there is nothing left to run.
        if (!_cancellationTokens.TryGetValue(schedulerState.TimerId, out var cancellationTokenSource))
        {
            return;
        }

        while (cancellationTokenSource is { IsCancellationRequested: false })
        {
            // A timerfd read yields how many expirations happened since the previous read.
            long result = Wait((int)schedulerState.TimerId);

            if (result > 0)
            {
                _loggingManager.DefaultLoggingApplicationHandler.Warn($"Missed {result} timer events");
            }

            var callback = schedulerState.Callback;
            // Rechecked after the wait so that the wakeup forced by KillTimer, or a cancel during
            // the wait, does not fire the callback.
            if (callback != null && !cancellationTokenSource.IsCancellationRequested)
            {
                // The timer id and the dwUser given to SetTimer are passed back, and the remaining
                // arguments are always zero.
                callback.Invoke(schedulerState.TimerId, 0, schedulerState.DwUser, IntPtr.Zero, IntPtr.Zero);
            }

            // A one-shot timer ends its own loop after the first expiry, but its entry and
            // descriptor remain until KillTimer.
            if (!schedulerState.Periodic)
            {
                cancellationTokenSource.Cancel();
            }
        }

        // Disposed only once KillTimer has removed the entry, since KillTimer still cancels it.
        if (!_cancellationTokens.ContainsKey(schedulerState.TimerId))
        {
            cancellationTokenSource?.Dispose();
        }
    }

    /// <summary>
    /// Splits a period given in microseconds: 1,500,000 gives 1 s and (1,500,000 − 1,000,000) ×
    /// 1000 = 500,000,000 ns. Interval and first value are equal, so the timerfd fires one period
    /// from now and every period after, even for one-shot timers, whose workers simply stop
    /// reading.
    /// </summary>
    private void SetFrequency(uint period, int fileDescriptor)
    {
        var seconds = period / 1000000;
        var nanoseconds = (period - (seconds * 1000000)) * 1000;

        NativeMethods.ITimerspec newTimerSpec = new()
        {
            ItInterval = new NativeMethods.Timespec()
            {
                TvSec = seconds,
                TVNsec = nanoseconds
            },
            ItValue = new NativeMethods.Timespec()
            {
                TvSec = seconds,
                TVNsec = nanoseconds
            }
        };

        // Flags 0 make the value relative to now rather than an absolute clock time.
        var timerErrorCode = NativeMethods.TimerSetTime(fileDescriptor, 0, newTimerSpec, null);

        if (timerErrorCode != 0)
        {
            _loggingManager.DefaultLoggingApplicationHandler.Error($"Error from timerfd_settime = {Marshal.GetLastWin32Error()}");
        }
    }

    /// <summary>
    /// The 8-byte buffer is pinned so that native read can write into it, and the handle is freed
    /// in finally even if read or logging throws.
    /// </summary>
    private long Wait(int fileDescriptor)
    {
        var buffer = new byte[8];

        GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);

        try
        {
            var pinnedBuffer = handle.AddrOfPinnedObject();

            long result = NativeMethods.Read(fileDescriptor, pinnedBuffer, 8);

            if (result < 0)
            {
                _loggingManager.DefaultLoggingApplicationHandler.Error($"Error in read = {Marshal.GetLastWin32Error()}");
            }

            // After a failed read the newly allocated buffer is still zero, so 0 is returned.
            var missedEvents = Marshal.ReadInt64(pinnedBuffer);
            return missedEvents;
        }
        finally
        {
            handle.Free();
        }
    }

    #endregion

    /// <summary>
    /// Carries SetTimer's arguments to the worker as the object state of QueueUserWorkItem.
    /// </summary>
    private class SchedulerState
    {
        public uint TimerId { get; set; }
        public TimeCallBack Callback { get; set; }
        
        public IntPtr DwUser { get; set; }
        public bool Periodic { get; set; }
    }

    /// <summary>
    /// SetLastError on these libc imports lets Marshal.GetLastWin32Error report errno in the log
    /// messages; close does not set it, and its result is not read.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    private static class NativeMethods
    {
        private const string LIBC_LIBRARY = "libc";

        [DllImport(LIBC_LIBRARY, EntryPoint="timerfd_create", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int TimerCreate(ClockIds clockId, int flags);
        
        [DllImport(LIBC_LIBRARY, EntryPoint="timerfd_settime", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int TimerSetTime(int fd, int flags, ITimerspec new_value, ITimerspec? old_value);

        [DllImport(LIBC_LIBRARY, EntryPoint="read", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern long Read(int fd, IntPtr buf, ulong count);
        
        [DllImport(LIBC_LIBRARY, EntryPoint="close")]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int Close(int fd);

        /// <summary>
        /// Values follow Linux clockid_t numbering; this class passes only CLOCK_MONOTONIC, which
        /// wall-clock changes do not affect.
        /// </summary>
        public enum ClockIds
        {
            CLOCK_REALTIME = 0,
            CLOCK_MONOTONIC = 1,
            CLOCK_PROCESS_CPUTIME_ID = 2,
            CLOCK_THREAD_CPUTIME_ID = 3,
            CLOCK_MONOTONIC_RAW = 4,
            CLOCK_REALTIME_COARSE = 5,
            CLOCK_MONOTONIC_COARSE = 6,
            CLOCK_BOOTTIME = 7,
            CLOCK_REALTIME_ALARM = 8,
            CLOCK_BOOTTIME_ALARM = 9,
        }
        
        /// <summary>
        /// Two 8-byte fields match struct timespec on 64-bit Linux, and ITimerspec places
        /// it_interval at 0 and it_value at 16. As layout classes they are passed to
        /// timerfd_settime by pointer, and null becomes a NULL old_value.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public class Timespec
        {
            [FieldOffset(0)] public ulong TvSec;
            [FieldOffset(8)] public ulong TVNsec;
        }
        
        [StructLayout(LayoutKind.Explicit)]
        public class ITimerspec
        {
            [FieldOffset(0)] public Timespec ItInterval;
            [FieldOffset(16)] public Timespec ItValue;
        }
    }
}
