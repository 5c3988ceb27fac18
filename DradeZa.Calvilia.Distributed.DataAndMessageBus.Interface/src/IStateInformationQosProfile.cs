namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    /// <summary>
    /// QoS profile for state information: the last state of every instance is kept and handed to
    /// late joiners.
    /// </summary>
    public interface IStateInformationQosProfile : IQosProfile
    {
    }
}
