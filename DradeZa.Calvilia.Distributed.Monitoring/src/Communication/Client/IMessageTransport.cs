/*
 * Defines a disposable transport that connects within a timeout, reports connection state, sends
 * messages asynchronously and stops.
 */
using System;
using System.Threading.Tasks;

namespace DradeZa.Calvilia.Distributed.Monitoring.Communication.Client
{
    internal interface IMessageTransport<in TMessage, TReply> : IDisposable
    {
        bool IsConnected { get; }

        Task StartAsync(int connectionTimeOut);
        void Stop();
        Task SendMessageAsync(TMessage message);
    }
}
