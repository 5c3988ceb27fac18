/*
 * Mirrors the six sample, instance and hash-bucket limits of a ResourceLimits policy as settable
 * integers. The public constructor copies them in, and Build passes the builder to the
 * ResourceLimits constructor.
 */
namespace Renlarex.Dds.Core.Policy
{
    public sealed class ResourceLimitsBuilder
    {
        public ResourceLimitsBuilder(ResourceLimits data)
        {
            this.MaxSamples = data.MaxSamples ;
            this.MaxInstances = data.MaxInstances ;
            this.MaxSamplesPerInstance = data.MaxSamplesPerInstance;
            this.InitialSamples = data.InitialSamples ;
            this.InitialInstances = data.InitialInstances ;
            this.InstanceHashBuckets = data.InstanceHashBuckets;
        }

        /// <summary>
        /// Every limit starts at zero here, since no initializers set them.
        /// </summary>
        internal ResourceLimitsBuilder()
        {
        }

        public int MaxSamples { get; set; }

        public int MaxInstances { get; set; }

        public int MaxSamplesPerInstance { get; set; }

        public int InitialSamples { get; set; }

        public int InitialInstances { get; set; }

        public int InstanceHashBuckets { get; set; }

        public ResourceLimits Build()
        {
            return new ResourceLimits(this);
        }
    }
}
