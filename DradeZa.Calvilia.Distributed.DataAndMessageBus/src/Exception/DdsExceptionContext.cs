/*
 * Carries the details that identify a failed DDS call (bus manager name, domain id, entity and
 * topic) so callers can build error messages and exceptions from them. The shorter constructors
 * chain to the full one, filling a missing entity with null, a missing topic with an empty string
 * and a missing domain with -1, which GetSanitizedMessage reads as "no domain" and then omits
 * domain and topic.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Renlarex.Dds.Core;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception
{
    /// <summary>
    /// DDS exception context class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Serializable]
    internal class DdsExceptionContext
    {
        internal string busManagerName { get; }

        internal int domainId { get; }

        /// <summary>
        /// Skipped by serialization, so a deserialized context has a null entity while the name,
        /// domain id and topic survive.
        /// </summary>
        [NonSerialized]
        private readonly Entity _ddsEntity;
        
        internal Entity ddsEntity => _ddsEntity;

        internal string topicName { get; }

        internal DdsExceptionContext(string busManagerName, int domainId, Entity entity,
            string topic)
        {
            this.busManagerName = busManagerName;
            _ddsEntity = entity;
            this.domainId = domainId;
            this.topicName = topic;
        }

        internal DdsExceptionContext(string busManagerName, int domainId, Entity entity) : this(busManagerName,
            domainId, entity, string.Empty)
        {
        }

        internal DdsExceptionContext(string busManagerName, int domainId) : this(busManagerName, domainId, null,
            string.Empty)
        {
        }

        internal DdsExceptionContext(string busManagerName) : this(busManagerName, -1, null, string.Empty)
        {
        }
    }
}
