/*
 * Immutable event data holding a client status before and after one transition; both values are
 * fixed by the constructor and exposed read-only.
 */
using System;

namespace DradeZa.HttpOvtp
{
    /// <summary>
    /// Raised by HttpOvtpClient whenever its status changes.
    /// </summary>
    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(HttpOvtpClientStatus oldStatus, HttpOvtpClientStatus newStatus)
        {
            OldStatus = oldStatus;
            NewStatus = newStatus;
        }

        public HttpOvtpClientStatus OldStatus { get; }

        public HttpOvtpClientStatus NewStatus { get; }
    }
}
