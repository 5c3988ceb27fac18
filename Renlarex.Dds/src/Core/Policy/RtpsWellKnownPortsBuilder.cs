/*
 * Holds an editable copy of the seven port-layout integers taken from an existing
 * RtpsWellKnownPorts; callers change them through the setters and then call Build, which hands
 * this builder to the RtpsWellKnownPorts constructor to make a new instance.
 */
namespace Renlarex.Dds.Core.Policy
{
    public sealed class RtpsWellKnownPortsBuilder
    {
        /// <summary>
        /// Copies every value from data, so the builder starts as an exact copy; passing null
        /// throws on the first property read.
        /// </summary>
        public RtpsWellKnownPortsBuilder(
            RtpsWellKnownPorts data)
        {
            PortBase = data.PortBase;
            DomainIdGain = data.DomainIdGain;
            ParticipantIdGain = data.ParticipantIdGain;
            BuiltinMulticastPortOffset = data.BuiltinMulticastPortOffset;
            BuiltinUnicastPortOffset = data.BuiltinUnicastPortOffset;
            UserMulticastPortOffset = data.UserMulticastPortOffset;
            UserUnicastPortOffset = data.UserUnicastPortOffset;
        }

        public int PortBase { get; set; }
        public int DomainIdGain { get; set; }
        public int ParticipantIdGain { get; set; }
        public int BuiltinMulticastPortOffset { get; set; }
        public int BuiltinUnicastPortOffset { get; set; }
        public int UserMulticastPortOffset { get; set; }
        public int UserUnicastPortOffset { get; set; }

        public RtpsWellKnownPorts Build()
        {
            return new RtpsWellKnownPorts(this);
        }
    }
}
