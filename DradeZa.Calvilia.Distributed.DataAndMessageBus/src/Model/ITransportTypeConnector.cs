/*
 * Defines a cloneable connector that fills a typed object from a transported structure plus sample
 * info, rebuilds a structure through GetSample, and offers a read-only view.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;
using Renlarex.Dds.Core;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    /// <summary>
    /// Not CLS-compliant because it exposes RENLAREX types.
    /// </summary>
    [CLSCompliant(false)]
    public interface ITransportTypeConnector<TStruct, out TTransportTypeReadOnly> : IDataTransportType, ICloneable
    {
        InstanceHandle StdkInstanceHandle { get; }
        CalviliaSampleInfo StdkSampleInfo { get; }

        void UpdateFromSample(TStruct transportedStructure, CalviliaSampleInfo sampleInfo);

        TStruct GetSample();

        /// <summary>
        /// Declared out, so a connector of a derived read-only type converts to one of a base type.
        /// </summary>
        TTransportTypeReadOnly AsReadOnly();
    }
}
