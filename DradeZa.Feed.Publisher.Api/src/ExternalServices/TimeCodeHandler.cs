/*
 * Follows a timecode signal from the hub. It raises ConnectionStateChanged when the reported state
 * differs from the last one seen. Each non-null timecode is stored in LastTimecode and raised
 * through TimeCodeChanged. The subscription is made in the constructor, and LastTimecode stays
 * null until the first non-null timecode arrives.
 */
using System;
using EnsureThat;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Models;
using DradeZa.Feed.Timecode.Common;

namespace DradeZa.Feed.Publisher.Api.ExternalServices
{
    internal class TimeCodeHandler : ITimeCodeHandler, IExternalSignalHandler
    {
        private readonly ITimeCodeSignalHub _timeCodeSignalHub;

        public TimeCodeHandler(ITimeCodeSignalHub timeCodeSignalHub)
        {
            Ensure.That(timeCodeSignalHub, "timeCodeSignalHub").IsNotNull();

            _timeCodeSignalHub = timeCodeSignalHub;
            _timeCodeSignalHub.Subscribe(TimeCodeSignaleChanged);
        }

        private void TimeCodeSignaleChanged(GenericSignalContext<QuamemexTimecode> message)
        {
            // ConnectionState starts at the enum default, so the first message raises an event
            // only if its state differs from that default.
            if (ConnectionState != message.ConnectionState)
            {
                ConnectionState = message.ConnectionState;
                ConnectionStateChanged?.Invoke(this, message.ConnectionState);
            }

            // A null timecode keeps the previous LastTimecode and raises no TimeCodeChanged event.
            if (message.Data != null)
            {
                LastTimecode = message.Data;
                TimeCodeChanged?.Invoke(this, LastTimecode);
            }
        }

        public event EventHandler<SignalConnectionState> ConnectionStateChanged;

        public event EventHandler<QuamemexTimecode> TimeCodeChanged;

        public SignalConnectionState ConnectionState { get; private set; }

        public QuamemexTimecode LastTimecode { get; private set; }
    }
}
