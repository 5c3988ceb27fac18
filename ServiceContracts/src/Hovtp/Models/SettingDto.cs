/*
 * Full connection entry keyed by a Guid: connection name, IP address, port and endpoint extension
 * strings, plus the same four switches that ClientSetting holds.
 */
using System;

namespace ServiceContracts.Hovtp.Models
{
    public class SettingDto
    {
        public string ConnectionName { get; set; }
        public bool ClockDisabled { get; set; }
        public string EndPointExtension { get; set; }
        public Guid Id { get; set; }
        public string IpAddress { get; set; }
        public string Port { get; set; }
        public bool UseConnection { get; set; }
        public bool UseExtendedOdf { get; set; }
        public bool UseSecureConnectionHttps { get; set; }
    }
}
