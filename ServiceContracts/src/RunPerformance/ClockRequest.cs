/*
 * Asks to start or pause a clock; Action is nullable, so it may be left unset.
 */
using System;

namespace ServiceContracts.RunPerformance
{
    public class ClockRequest : Request
    {
        public ClockAction? Action { get; set; }

        public enum ClockAction
        {
            Start,
            Pause
        }
    }
}
