/*
 * Sends a keep-alive text over a TCP link on a timer and publishes liveness through the event
 * aggregator. Register must come first: it stores the settings, listens to the link's incoming
 * messages and starts the timer. Each tick sends the marked text, counts one more unanswered send
 * and publishes alive or dead. A matching reply resets the count, and Unregister detaches from the
 * link and stops the timer.
 */
using MelbeVex.Infrastructure.Event;
using MelbeVex.Infrastructure.Event.Connections;
using Prism.Events;
using ServiceContracts.Publisher;
using System;
using System.Timers;

namespace MelbeVex.Infrastructure.Common.Connections;

public class KeepAliveHandler : IKeepAliveHandler
{
    private readonly IEventAggregator _eventAggregator;
    private KeepAliveDto _keepAliveDto;

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread; Interval is in milliseconds.
    /// </summary>
    private readonly Timer _timer;
    /// <summary>
    /// Counts sends since the last matching reply; each tick raises it and OnReceivedMessage resets
    /// it.
    /// </summary>
    private int _reTries;
    /// <summary>
    /// TcpClientHandler.Send recognises this character: it sends the text even on a backup or in
    /// test mode, and drops the character first.
    /// </summary>
    internal static string KeepAliveMarker => "♰";

    public KeepAliveHandler(IEventAggregator eventAggregator)
    {
        this._eventAggregator = eventAggregator;
        _timer = new Timer();
        _timer.Elapsed += this.OnSendKeepAlive;
    }

    public void Register(KeepAliveDto keepAliveDto)
    {
        _keepAliveDto = keepAliveDto;
        _keepAliveDto.TcpClientHandler.MessageReceived += this.OnReceivedMessage;
        _timer.Interval = _keepAliveDto.Interval;
        _timer.Start();
    }

    public void Unregister()
    {
        if (_keepAliveDto != null)
        {
            // Only the link from the last Register is detached; the stored settings stay in place.
            _keepAliveDto.TcpClientHandler.MessageReceived -= this.OnReceivedMessage;
        }

        _timer.Stop();
    }

    private void OnReceivedMessage(object? sender, MessageReceivedEventArgs e)
    {
        // Only an exact, case-sensitive match with ReceivingMessage resets the count; all other
        // traffic on the link is ignored.
        if (!_keepAliveDto.ReceivingMessage.Equals(e.ReceivedMessage))
        {
            return;
        }

        _reTries = 0;
    }

    private void OnSendKeepAlive(object? sender, ElapsedEventArgs e)
    {
        if (_keepAliveDto?.TcpClientHandler == null)
        {
            return;
        }

        _keepAliveDto.TcpClientHandler?.Send($"{KeepAliveMarker}{_keepAliveDto.SendingMessage}");
        // The count rises before the checks. With ReTry 3, the first three unanswered ticks
        // publish alive and the fourth and later publish dead, until a reply resets the count.
        _reTries++;

        if (_reTries > _keepAliveDto.ReTry)
        {
            _eventAggregator.GetEvent<KeepAliveChanged>().Publish(new KeepAliveStatus
            {
                ConnectionId = _keepAliveDto.TcpClientHandler?.ConnectionId,
                IsAlive = false
            });
        }

        if (_reTries <= _keepAliveDto.ReTry)
        {
            _eventAggregator.GetEvent<KeepAliveChanged>().Publish(new KeepAliveStatus
            {
                ConnectionId = _keepAliveDto.TcpClientHandler?.ConnectionId,
                IsAlive = true
            });
        }

    }
}
