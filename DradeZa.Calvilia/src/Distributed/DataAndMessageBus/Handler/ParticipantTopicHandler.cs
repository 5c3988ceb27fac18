/*
 * Disposing only drops the handler's reference to the reader participant info, so it is no longer
 * held.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Subscriber;

    internal sealed partial class ParticipantTopicHandler : IDisposable
    {
        [ExcludeFromCodeCoverage]
        public void Dispose()
        {
            this.readerParticipantInfo = null;
        }
    }
}
