/*
 * Async-disposable wrapper around one named hub connection, with connection events, handler
 * registration and method invocation.
 */
using System;
using System.Threading.Tasks;

namespace ServiceContracts.SignalR
{
    public interface IHubProxy : IAsyncDisposable
    {
        event EventHandler ConnectionStateChanged;
        event EventHandler Reconnecting;
        event EventHandler Reconnected;
        bool IsConnected { get; }
        string HubName { get; }

        IDisposable On(string eventName, Action handler);
        IDisposable On<T>(string eventName, Action<T> handler);

        Task Invoke(string method, params object[] args);
        /// <summary>
        /// The generic form awaits a typed result; the plain form only awaits completion.
        /// </summary>
        Task<T> Invoke<T>(string method, params object[] args);
    }
}
