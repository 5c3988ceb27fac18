using System;

namespace ServiceContracts.SignalR
{
    // Hub messages sometimes reference types of other assemblies which do not
    // exist in client. Since Newtonsoft JSON provided AssemblyBinder does not take base types and interfaces into account,
    // the first match found is taken. Offending types can be decorated with this attribute to simply block any reduction.
    // As a result the message will be processed but the hub paramater will be of type null.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BlockReductionToServiceContractsTypeAttribute : Attribute { }
}
