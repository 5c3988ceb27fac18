/*
 * Keeps executed-program values keyed by result id in a concurrent dictionary, and reports them
 * only while CacheScores is on. SetCacheScores empties the store and then sets the flag. GetValue
 * returns null whenever caching is off or the store is empty. AddOrUpdate relies on GetValue to
 * choose between updating and adding. Failures are logged through LoggingWrapper rather than
 * thrown.
 */
using System;
using System.Collections.Concurrent;
using MelbeVex.Infrastructure.Common;

namespace MelbeVex.Calculation.Installer
{
    public class CalculationCache : ICalculationCache
    {
        private readonly ConcurrentDictionary<int, ExecutedProgramValue> _executedProgramValues = new();
        public bool CacheScores { get; private set; }
        public ILoggingWrapper LoggingWrapper { get; set; }

        public void AddOrUpdate(int resultId, ExecutedProgramValue executedProgramValue)
        {
            // While caching is off, GetValue returns null, so the add branch is taken; adding an
            // id that is already stored then only logs a warning.
            var existingValue = GetValue(resultId);
            if (existingValue != null)
            {
                try
                {
                    // TryUpdate replaces the value only while it still equals existingValue. If
                    // another thread changed it after GetValue, that value is kept and the new one
                    // is dropped with a warning.
                    if (!_executedProgramValues.TryUpdate(resultId, executedProgramValue, existingValue))
                    {
                        LoggingWrapper.Warn("Calculation Cache Update Executed Program Value: " + resultId);
                    }
                }
                catch (Exception ex)
                {
                    LoggingWrapper.Error(ex, "Calculation Cache Update Executed Program Value: " + resultId);
                }
            }
            else
            {
                try
                {
                    if (!_executedProgramValues.TryAdd(resultId, executedProgramValue))
                    {
                        LoggingWrapper.Warn("Calculation Cache Add Executed Program Value: " + resultId);
                    }
                }
                catch (Exception ex)
                {
                    LoggingWrapper.Error(ex, "Calculation Cache Add Executed Program Value: " + resultId);
                }
            }
        }

        public int GetCount()
        {
            return _executedProgramValues.Count;
        }

        public ExecutedProgramValue GetValue(int resultId)
        {
            // The Count check lets an empty store return before any lookup.
            if (!CacheScores || GetCount() <= 0)
            {
                return null;
            }

            try
            {
                if (_executedProgramValues.TryGetValue(resultId, out var executedProgramValue))
                {
                    return executedProgramValue;
                }
            }
            catch (Exception ex)
            {
                LoggingWrapper.Error(ex, "Calculation Cache Get Executed Program Value: " + resultId);
                return null;
            }

            return null;
        }

        public void SetCacheScores(bool useCache = false)
        {
            // The store is cleared on every call, whether caching is being switched on or off.
            // Calling with no argument disables caching.
            CacheScores = false;
            
            _executedProgramValues.Clear();

            if (useCache)
            {
                CacheScores = true;
            }
        }
    }
}
