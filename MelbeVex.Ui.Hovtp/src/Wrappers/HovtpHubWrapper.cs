/*
 * Thin pass-through over the HOVTP SignalR hub proxy, which is fetched once from the service
 * factory at construction. Each Invoke overload forwards the method name and arguments unchanged.
 * OnWrapped subscribes a handler to the hub's UpdateConnectionsState messages and returns the
 * subscription, which the caller disposes to stop receiving them.
 */
using System;
using ServiceContracts.SignalR;
using System.Threading.Tasks;

namespace MelbeVex.Ui.Hovtp.Wrappers
{
    public class HovtpHubWrapper : IHovtpHubWrapper
    {
        private readonly IHubProxy _hovtpHub;

        public HovtpHubWrapper(IServiceFactory serviceFactory)
        {
            _hovtpHub = serviceFactory.GetHovtpHub();
        }

        public Task Invoke(string method, params object[] args)
        {
            return _hovtpHub.Invoke(method, args);
        }

        public Task<T> Invoke<T>(string method, params object[] args)
        {
            return _hovtpHub.Invoke<T>(method, args);
        }

        public Task Invoke<T>(string method, Action<T> onProgress, params object[] args)
        {
            return _hovtpHub.Invoke(method, onProgress, args);
        }

        public IDisposable OnWrapped<TConnectionStateDto>(Action<TConnectionStateDto> method)
        {
            // The hub method name is fixed here, whatever type argument the caller gives.
            return _hovtpHub.On("UpdateConnectionsState", method);
        }
    }
}
