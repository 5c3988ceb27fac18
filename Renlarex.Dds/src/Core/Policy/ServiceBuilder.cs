/*
 * Copies a Service's Kind into a mutable builder whose Build passes itself to the Service
 * constructor to make a new Service.
 */
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class ServiceBuilder
    {
        public ServiceBuilder(Service data)
        {
            Kind = data.Kind;
        }

        internal ServiceBuilder()
        {
        }

        public ServiceKind Kind { get; set; }

        public Service Build()
        {
            return new Service(this);
        }
    }
}
