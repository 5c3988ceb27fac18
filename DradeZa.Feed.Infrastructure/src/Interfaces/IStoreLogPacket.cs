/*
 * One stored entry: its time, whether it was a deletion, and the data content.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IStoreLogPacket
{
    DateTime Time { get; set; }
    bool Deleted { get; set; }
    IDataTransportType Content { get; set; }
}
