using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Services.Internal
{
  internal abstract partial class InternalParticipantWrapper<T>
  {
    /// <summary>
    /// The held instance whose keys match the filter's sample, or default when there is none.
    /// A GetInstanceFunc set by the owner answers instead; RealTime topics hold no instances.
    /// </summary>
    public T GetInstance(ITransportTypeFilter<T> filter)
    {
      if (filter == null || QoS == QosProfile.RealTime)
      {
        return default(T);
      }

      if (GetInstanceFunc != null)
      {
        return GetInstanceFunc(filter);
      }

      if (Participant == null)
      {
        return default(T);
      }

      var wanted = filter.ToTransport();
      return GetParticipantInstances().FirstOrDefault(p => p.HasMatchingKeys(wanted));
    }
  }
}
