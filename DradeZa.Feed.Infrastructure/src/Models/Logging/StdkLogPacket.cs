/*
 * Wraps a transported sample with a deleted flag and the time the wrapper was built.
 */
using System;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Infrastructure.Models.Logging
{
    public class StdkLogPacket : IStoreLogPacket
    {
        public DateTime Time { get; set; }

        public bool Deleted { get; set; }

        public IDataTransportType Content { get; set; }

        /// <summary>
        /// Time comes from local DateTime.Now at the moment of the call, not from the sample's sent
        /// or received time.
        /// </summary>
        public static StdkLogPacket GetLogPacket(IDataTransportType data, bool deleted)
        {
            var stdkLogPacket = new StdkLogPacket
            {
                Time = DateTime.Now,
                Content = data,
                Deleted = deleted,
            };

            return stdkLogPacket;
        }
    }
}
