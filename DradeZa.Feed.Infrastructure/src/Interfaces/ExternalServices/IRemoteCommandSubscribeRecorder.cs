using DradeZa.Feed.Infrastructure.Models;
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces.ExternalServices
{
    /// <summary>
    /// Used to record all received remote commands
    /// </summary>
    public interface IRemoteCommandSubscribeRecorder
    {
        /// <summary>
        /// Used to setup the callback for the remote subscriber to record the remote command payload.
        /// </summary>
        /// <param name="recordDelegate">delegate used to relay the recorded payload</param>
        public IResult Record(Action<RemoteCommandPackage> recordDelegate);
    }
}
