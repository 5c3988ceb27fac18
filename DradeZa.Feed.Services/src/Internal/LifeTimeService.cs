/*
 * Chooses a platform timer once, in the constructor, and forwards SetTimer and KillTimer to it
 * unchanged. Ids, callbacks and periodic behaviour are therefore those of the chosen
 * implementation.
 */
using System;
using System.Runtime.InteropServices;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.Services.Internal;

internal class LifeTimeService : ILifeTimeTimer
{
    private readonly ILifeTimeTimer _timer;

    public LifeTimeService(ILoggingManager loggingManager)
    {
        // Any platform other than Windows gets the timerfd-based Linux timer, and only that timer
        // is given the logging manager.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            _timer = new WindowsLifeTimeTimer();
        }
        else
        {
            _timer = new LinuxLifeTimeTimer(loggingManager);
        }
    }

    public uint SetTimer(uint lifeTimeMs, TimeCallBack callback, IntPtr dwUser, bool periodic = false)
    {
        return _timer.SetTimer(lifeTimeMs, callback, dwUser, periodic);
    }

    public void KillTimer(uint timerId)
    {
        _timer.KillTimer(timerId);
    }
}
