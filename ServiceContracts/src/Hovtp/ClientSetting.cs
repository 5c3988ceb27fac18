/*
 * Per-client switches keyed by a Guid: whether the connection is used, whether the clock is
 * disabled, extended Odf, and HTTPS.
 */
using System;

namespace ServiceContracts.Hovtp
{
    public class ClientSetting
    {
        public bool ClockDisabled { get; set; }
        public Guid Id { get; set; }
        public bool UseConnection { get; set; }
        public bool UseExtendedOdf { get; set; }
        public bool UseSecureConnectionHttps { get; set; }
    }
}
