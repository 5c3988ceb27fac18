using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    /// <summary>
    /// Provides extensions over the <see cref="DataReceivedEventArgs"/> of a <see cref="IDataTransport"/> implementation
    /// </summary>
    public static class DataTransportReceiveArgExtensions
    {
        /// <summary>
        /// Gets the Transmission info of the received sample.
        /// </summary>
        /// <param name="args"></param>
        /// <returns>A <see cref="TsfSampleInfo"/></returns>
        public static TsfSampleInfo GetTransmissionInfo(this DataTransportReceivedEventArgs args)
        {
            // Reads the sample info supplied with the received event; this method adds no null
            // check on args.
            return args.SampleInfoReader.GetSampleInfo();
        }
    }
}
