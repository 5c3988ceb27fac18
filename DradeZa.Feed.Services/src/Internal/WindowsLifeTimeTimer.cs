using System.Runtime.InteropServices;
using System.Security;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Services.Internal;

/// <remarks>
///     *** THIS CLASS IS WINDOWS ONLY ! IT CANNOT RUN ON LINUX ***
/// </remarks>
internal class WindowsLifeTimeTimer : ILifeTimeTimer
{
    private const uint TIME_ONESHOT = 0;
    private const uint TIME_PERIODIC = 1;

    /// <summary>
    ///     Constructor.
    /// </summary>
    public WindowsLifeTimeTimer() => NativeMethods.TimeBeginPeriod(1);

    /// <summary>
    ///     Destructor.
    /// </summary>
    ~WindowsLifeTimeTimer() => NativeMethods.TimeEndPeriod(1);

    /// <summary>
    ///     Set timer.
    /// </summary>
    /// <param name="lifeTimeMs">The delay before first Tick.</param>
    /// <param name="callback">Callback to call after expire.</param>
    /// <param name="dwUser">Optional. User parameter to pass to callback.</param>
    /// <param name="periodic">Optional. Indicate if the timer should be fired periodically.</param>
    public uint SetTimer(uint lifeTimeMs, TimeCallBack callback, nint dwUser, bool periodic = false)
    {
        // A value of 1 makes the event fire repeatedly; 0 fires it only once.
        var fuEvent = periodic ? TIME_PERIODIC : TIME_ONESHOT;
        return NativeMethods.TimeSetEvent(lifeTimeMs, TIME_ONESHOT, callback, dwUser, fuEvent);
    }

    /// <summary>
    ///     Kill the timer.
    /// </summary>
    public void KillTimer(uint timerId) => NativeMethods.TimeKillEvent(timerId);

    /// <summary>
    /// The callback delegate is marshalled to native code. The caller must keep it referenced while
    /// the timer is running, or it may be collected before it fires.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    private static class NativeMethods
    {
        #region Consts

        private const string WINMM_LIBRARY = "winmm.dll";

        #endregion

        #region Static Methods

        /// <summary>
        ///     Set the required time precision for Time Sync Feed.
        /// </summary>
        [DllImport(WINMM_LIBRARY, EntryPoint = "timeBeginPeriod", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int TimeBeginPeriod(uint uPeriod);

        /// <summary>
        ///     Restore the default time precision for Time Sync Feed.
        /// </summary>
        [DllImport(WINMM_LIBRARY, EntryPoint = "timeEndPeriod", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int TimeEndPeriod(uint uPeriod);

        /// <summary>
        ///     Start a Multimedia Timer in order to achieve high resolution timing.
        /// </summary>
        [DllImport(WINMM_LIBRARY, EntryPoint = "timeSetEvent", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint TimeSetEvent(uint uDelay, uint uResolution, TimeCallBack lpTimeProc, nint dwUser, uint fuEvent);

        /// <summary>
        ///     Releases any allocated handles to Multimedia Timer
        /// </summary>
        [DllImport(WINMM_LIBRARY, EntryPoint = "timeKillEvent", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int TimeKillEvent(uint uTimerID);

        #endregion
    }
}
