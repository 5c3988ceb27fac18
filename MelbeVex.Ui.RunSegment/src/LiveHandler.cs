/*
 * Wraps a SignalR hub proxy so a named broadcast reaches its callback again after a reconnect, and
 * releases the subscription on Dispose.
 */
using System;
using MelbeVex.Ui.Infrastructure.Interfaces;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.RunSegment
{
    public class LiveHandler : ILiveHandler, IDisposable
    {
        private readonly IHubProxy _liveHub;
        private IDisposable _liveTrashBinPublishTime;

        public LiveHandler(IHubProxy proxy)
        {
            _liveHub = proxy;
        }

        public void Dispose()
        {
            _liveTrashBinPublishTime?.Dispose();
        }

        /// <summary>
        /// Only the latest subscription handle is stored; a later call replaces it.
        /// </summary>
        public void On<T>(string liveFunctionName, Action<T> callBack)
        {
            _liveTrashBinPublishTime = _liveHub.On(liveFunctionName, callBack);

            _liveHub.Reconnected -= HubOnReconnected;
            _liveHub.Reconnected += HubOnReconnected;

            // On reconnect, the old subscription is disposed and registered again with the same
            // name and callback.
            void HubOnReconnected(object sender, EventArgs e)
            {
                _liveTrashBinPublishTime?.Dispose();
                _liveTrashBinPublishTime = null;

                _liveTrashBinPublishTime = _liveHub.On(liveFunctionName, callBack);
            }
        }
    }
}
