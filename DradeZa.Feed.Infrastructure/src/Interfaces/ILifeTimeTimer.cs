namespace DradeZa.Feed.Infrastructure.Interfaces;

using DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// Provides capabilities to manage timer.
/// </summary>
public interface ILifeTimeTimer
{
    /// <summary>
    /// Sets a timer.
    /// </summary>
    /// <param name="lifeTimeMs"></param>
    /// <param name="callback"></param>
    /// <param name="dwUser"></param>
    /// <returns></returns>
    uint SetTimer(uint lifeTimeMs, TimeCallBack callback, nint dwUser, bool periodic = false);

    /// <summary>
    /// Kills the given timer.
    /// </summary>
    /// <param name="timerId"></param>
    void KillTimer(uint timerId);
}
