/*
 * Pairs a list of locators with a filter expression string and converts both to and from a native
 * locator-filter struct. The static delegates wrap FromNative and ToNative so that sequence
 * helpers can convert each element, as LocatorFilters does for its list. The locator elements are
 * in turn converted with Locator's own delegates.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    public class LocatorFilter : IEquatable<LocatorFilter>
    {
        internal static readonly FromNativeDelegate<
                LocatorFilter, DDS_LocatorFilter_t> FromNativeDelegate =
            FromNative;
        internal static readonly ToNativeDelegate<
                LocatorFilter, DDS_LocatorFilter_t> ToNativeDelegate =
            ToNative;

        internal LocatorFilter(ref DDS_LocatorFilter_t native)
        {
            Locators =
                native.locators.FromNative(Locator.FromNativeDelegate)
                .ToImmutableList();

            FilterExpression =
                StringHelper.FromNative(native.filter_expression);
        }

        internal void ToNative(ref DDS_LocatorFilter_t native)
        {
            Locators.ToNative(
                out native.locators,
                Locator.ToNativeDelegate);
            StringHelper.ToNative(FilterExpression, ref native.filter_expression);
        }

        public ImmutableList<Locator> Locators { get; }
        public string FilterExpression { get; }

        /// <summary>
        /// Hashes the locator count rather than the locators. This stays consistent with Equals,
        /// because equal lists have equal counts.
        /// </summary>
        public override int GetHashCode()
        {
            var hc = default(HashCode);
            hc.Add(Locators.Count);
            hc.Add(FilterExpression);
            return hc.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as LocatorFilter);
        }

        public bool Equals(LocatorFilter other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // SequenceEqual compares in order, so locators [A, B] and [B, A] give unequal filters
            // even though they hash the same.
            return Locators.SequenceEqual(other.Locators)
                && FilterExpression == other.FilterExpression;
        }

        internal static LocatorFilter FromNative(ref DDS_LocatorFilter_t native)
        {
            return new LocatorFilter(ref native);
        }

        /// <summary>
        /// Adapts the instance method to the delegate shape. A null managed argument throws
        /// NullReferenceException.
        /// </summary>
        internal static void ToNative(
            LocatorFilter managed,
            ref DDS_LocatorFilter_t native)
        {
            managed.ToNative(ref native);
        }
    }
}
