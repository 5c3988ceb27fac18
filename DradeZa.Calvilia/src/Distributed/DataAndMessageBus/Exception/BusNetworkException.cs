/*
 * Defines the exception raised for bus network failures, which carries a DdsExceptionContext
 * naming the DDS entity, bus manager, domain id and topic involved. When serialized, the exception
 * writes that context next to the base exception data, and the context type is marked
 * [Serializable] so it can be stored there.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    [Serializable]
    [ExcludeFromCodeCoverage]
    public class BusNetworkException : System.Exception
    {
        internal DdsExceptionContext context { get; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The context is stored under the name "Context" with its declared type, and a reader
            // of the serialized exception must use that same name to get it back.
            info.AddValue("Context", this.context, typeof(DdsExceptionContext));
        }
    }

    [Serializable]
    [ExcludeFromCodeCoverage]
    internal class DdsExceptionContext
    {
        public DdsExceptionContext(
        Renlarex.Dds.Core.Entity ddsEntity,
        string busManagerName,
        int domainId,
        string topicName)
        {
            this.ddsEntity = ddsEntity;
            this.busManagerName = busManagerName;
            this.domainId = domainId;
            this.topicName = topicName;
        }

        internal Renlarex.Dds.Core.Entity ddsEntity { get; }
        internal string busManagerName { get; }
        internal int domainId { get; }
        internal string topicName { get; }
    }
}
