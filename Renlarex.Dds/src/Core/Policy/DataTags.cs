// Missing piece of the vendored DDS library: the DataTags QoS policy, name-value tags attached to
// an endpoint, read from and written to the native DDS_DataTags.
using System;
using System.Collections.Immutable;
using System.Linq;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Tags are compared by name and value; their order does not count.
    /// </summary>
    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class DataTags : IEquatable<DataTags>
    {
        public DataTags(ImmutableDictionary<string, string> value)
        {
            Value = value ?? throw new ArgumentNullException(nameof(value));
        }

        public ImmutableDictionary<string, string> Value { get; }

        /// <summary>No tags.</summary>
        public static DataTags Default { get; } = new DataTags(ImmutableDictionary<string, string>.Empty);

        /// <summary>Returns new tags; this instance is left unchanged.</summary>
        public DataTags With(Action<ImmutableDictionary<string, string>.Builder> build)
        {
            var builder = Value.ToBuilder();
            build(builder);
            return new DataTags(builder.ToImmutable());
        }

        internal static DataTags FromNative(ref DDS_DataTags native)
        {
            return new DataTags(DataTagsHelper.FromNative(ref native.tags));
        }

        internal void ToNative(ref DDS_DataTags native)
        {
            DataTagsHelper.ToNative(Value, ref native.tags);
        }

        public override int GetHashCode()
        {
            // Order-independent, like Equals.
            int hash = Value.Count;
            foreach (var item in Value)
            {
                hash ^= HashCode.Combine(item.Key, item.Value);
            }
            return hash;
        }

        public override bool Equals(object other) => Equals(other as DataTags);

        public bool Equals(DataTags other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return Value.Count == other.Value.Count
                && Value.All(item => other.Value.TryGetValue(item.Key, out var value) && value == item.Value);
        }
    }
}
