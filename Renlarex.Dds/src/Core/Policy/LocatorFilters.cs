/*
 * Holds a named list of locator filters and converts each element with LocatorFilter's static
 * delegates when reading from or writing to the native policy struct. Equality compares the filter
 * name and the filters in order, while the hash uses only the count and the name.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    public class LocatorFilters : IEquatable<LocatorFilters>
    {
        /// <summary>
        /// Instances come only from native data. This class offers no builder, With or public
        /// constructor.
        /// </summary>
        internal LocatorFilters(ref DDS_LocatorFilterQosPolicy native)
        {
            Filters =
                native.locator_filters.FromNative(
                    LocatorFilter.FromNativeDelegate)
                .ToImmutableList();

            FilterName = StringHelper.FromNative(native.filter_name);
        }

        internal void ToNative(ref DDS_LocatorFilterQosPolicy native)
        {
            Filters.ToNative(
                out native.locator_filters,
                LocatorFilter.ToNativeDelegate);

            StringHelper.ToNative(FilterName, ref native.filter_name);
        }

        public ImmutableList<LocatorFilter> Filters { get; }
        public string FilterName { get; }

        public override int GetHashCode()
        {
            var hc = default(HashCode);
            // Counting the filters rather than hashing each one keeps the hash in step with the
            // ordered SequenceEqual below.
            hc.Add(Filters.Count);
            hc.Add(FilterName);
            return hc.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as LocatorFilters);
        }

        public bool Equals(LocatorFilters other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Filters.SequenceEqual(other.Filters)
                && FilterName == other.FilterName;
        }
    }
}
