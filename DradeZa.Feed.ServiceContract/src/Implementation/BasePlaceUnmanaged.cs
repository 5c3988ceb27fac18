/*
 * Copies BasePlace between managed and native form: a null Place makes ToNative throw
 * ArgumentNullException, while CountryId goes through the optional string calls.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
    using Renlarex.Dds.NativeInterface.TypePlugin;

    public struct BasePlaceUnmanaged : INativeTopicType<BasePlace>
    {
        private NativeString Place;
        private NativeString CountryId;

        /// <summary>
        /// Only Place is prepared, with bound 80; the optional CountryId stays at its default.
        /// </summary>
        public void Initialize(bool allocatePointers = true,
        bool allocateMemory = true)
        {
            Place.Initialize(80,
            allocateMemory);
        }

        public void FromNative(BasePlace sample, bool keysOnly = false)
        {
            sample.Place = Place.FromNative();

            sample.CountryId = CountryId.FromNativeOptional();
        }

        public void ToNative(BasePlace sample, bool keysOnly = false)
        {
            if (sample.Place == null)
            {
                throw new System.ArgumentNullException("Place", "Non-optional string Place cannot be null.");
            }

            Place.ToNative(sample.Place, 80);

            CountryId.ToNativeOptional(sample.CountryId, 10);
        }

        /// <summary>
        /// CountryId is freed in both modes, and Place only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {

            CountryId.Destroy();
            if (optionalsOnly)
            {
                return;
            }

            Place.Destroy();
        }
    }
}
