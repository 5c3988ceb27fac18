/*
 * Records every reported IError in one process-wide static list and writes a pipe-separated trace
 * line whose severity follows the error's level. SigCollector and SigCore report their problems
 * and results through OnErrorReceive.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace DradeZa.Validator.Model
{
    public static class ErrorHandler
    {
        #region FIELDS
        private static readonly List<IError> Issues = new List<IError>();
        #endregion

        #region PROPERTIES
        public static List<IError> CollectedIssues => Issues;
        public static bool IsGoingDown { get; set; }
        #endregion
        #region EVENTHANDLER
        public static void OnErrorReceive(IError receivederror)
        {
            string timestamp = DateTime.Now.ToString();
            string traceinformation = string.Format("{0}|{1}|{2}|{3}", timestamp, receivederror.Method, receivederror.Level, receivederror.Message);

            // Level 1 traces as an error and sets IsGoingDown, while levels 2 and 3 clear it. Any
            // other level writes no trace and leaves the flag alone, but the error is still stored
            // below.
            if (receivederror.Level.Equals(1))
            {
                IsGoingDown = true;
                Trace.TraceError(traceinformation);
            }
            if (receivederror.Level.Equals(2))
            {
                IsGoingDown = false;
                Trace.TraceWarning(traceinformation);
            }
            if (receivederror.Level.Equals(3))
            {
                IsGoingDown = false;
                Trace.TraceInformation(traceinformation);
            }

            CollectedIssues.Add(receivederror);
        }
        #endregion
    }
}
