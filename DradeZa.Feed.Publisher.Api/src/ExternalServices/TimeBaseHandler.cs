/*
 * Follows a time-base signal from the hub. It raises ConnectionStateChanged when the reported
 * state differs from the last one seen. It converts each positive tick value into a local-offset
 * DateTimeOffset, stored in LastTime and raised through CurrentStfTimeChanged. It subscribes in
 * the constructor, so a handler attached later misses earlier messages.
 */
using System;
using EnsureThat;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Models;

namespace DradeZa.Feed.Publisher.Api.ExternalServices
{
    internal class TimeBaseHandler : ITimeBaseHandler, IExternalSignalHandler
    {
        private readonly ITimeBaseSignalHub _timeBaseSignalHub;
        private readonly TimeSpan _utcTimeDifference;

        public TimeBaseHandler(ITimeBaseSignalHub timeBaseSignalHub)
        {
            Ensure.That(timeBaseSignalHub, "timeBaseSignalHub").IsNotNull();

            // The local UTC offset is captured once at construction, so a later offset change,
            // such as a daylight-saving switch, is not picked up.
            _utcTimeDifference = DateTimeOffset.Now.Offset;
            _timeBaseSignalHub = timeBaseSignalHub;
            _timeBaseSignalHub.Subscribe(TimeBaseSignalChanged);
        }

        private void TimeBaseSignalChanged(GenericSignalContext<long> message)
        {
            // ConnectionState starts at the enum default, so the first message raises an event
            // only if its state differs from that default.
            if (ConnectionState != message.ConnectionState)
            {
                ConnectionState = message.ConnectionState;
                ConnectionStateChanged?.Invoke(this, message.ConnectionState);
            }

            // Zero or negative data leaves LastTime unchanged and raises no time event.
            if (message.Data > 0)
            {
                // The offset's ticks are added before decoding. With an offset of +02:00, a value
                // decoding to 10:00 gives 12:00, which is then paired with +02:00.
                var dateTime = DateTime.FromBinary(message.Data + _utcTimeDifference.Ticks);

                LastTime = new DateTimeOffset(dateTime, _utcTimeDifference);
                CurrentStfTimeChanged?.Invoke(this, LastTime);
            }
        }

        public event EventHandler<SignalConnectionState> ConnectionStateChanged;

        public event EventHandler<DateTimeOffset> CurrentStfTimeChanged;

        public SignalConnectionState ConnectionState { get; private set; }

        public DateTimeOffset LastTime { get; private set; }
    }
}
