namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    /// <summary>
    /// QoS profile for remote commands; a command stays deliverable for LifespanMilliseconds.
    /// </summary>
    public interface IRemoteCommandQosProfile : IQosProfile
    {
        int LifespanMilliseconds { get; }
    }
}
