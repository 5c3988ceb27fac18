using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Infrastructure.Interfaces.ExternalServices
{
    /// <summary>
    /// Plays back recorded remote command package
    /// </summary>
    public interface IRemoteCommandPublishPlayer
    {
        /// <summary>
        /// Replay a previously recorded remote command payload.
        /// </summary>
        /// <param name="recordedDataLine">Recorded payload to replay.</param>
        IResult Replay(RemoteCommandPackage recordedDataLine);
    }
}
