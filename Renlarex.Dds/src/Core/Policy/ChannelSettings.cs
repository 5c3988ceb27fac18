/*
 * Holds an immutable channel description (a list of multicast settings, a filter expression and a
 * priority) and converts it to and from DDS_ChannelSettings_t. Besides the instance conversions,
 * it exposes static FromNative and ToNative adapters and delegate fields bound to them, in the
 * delegate types the native sequence helpers take. Its Default is built once from a native struct
 * that is initialized, read into a managed instance and then finalized.
 */
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Dds.NativeInterface.Helpers;

   namespace Renlarex.Dds.Core.Policy
{

    /****************************************************************
     * ChannelSettings Policy
     ****************************************************************/

    public sealed class ChannelSettings : System.IEquatable<Renlarex.Dds.Core.Policy.ChannelSettings>
    {
        public System.Collections.Immutable.ImmutableList<global::Renlarex.Dds.Core.Policy.TransportMulticastSettings> MulticastSettings
        {
            get;
        }
        public string FilterExpression
        {
            get;
        }
        public int Priority
        {
            get;
        }

        internal ChannelSettings(global::Renlarex.Dds.Core.Policy.ChannelSettingsBuilder data)
        {
            // ToImmutable turns the builder's multicast list into the ImmutableList stored here,
            // so this object's list cannot be changed afterwards.
            MulticastSettings = data.MulticastSettings.ToImmutable();
            FilterExpression = data.FilterExpression;
            Priority = data.Priority;
        }

        internal ChannelSettings(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ChannelSettings_t native)
        {
            // Each native element goes through TransportMulticastSettings.FromNativeDelegate
            // before the results become an ImmutableList. The filter expression is converted
            // through StringHelper.FromNative.
            MulticastSettings = native.multicast_settings.FromNative<global::Renlarex.Dds.Core.Policy.TransportMulticastSettings, global::Renlarex.Dds.NativeInterface.Generated.DDS_TransportMulticastSettings_t, global::Renlarex.Dds.NativeInterface.Generated.DDS_TransportMulticastSettingsSeq>(global::Renlarex.Dds.Core.Policy.TransportMulticastSettings.FromNativeDelegate).ToImmutableList();
            FilterExpression = global::Renlarex.Dds.NativeInterface.Helpers.StringHelper.FromNative(native.filter_expression);
            Priority = native.priority;
        }

        /// <summary>
        /// initialize fills a native struct with its native defaults, and the constructor reads
        /// them into a managed instance. finalize runs in finally, so it happens even if the
        /// constructor throws.
        /// </summary>
        private static ChannelSettings CreateDefault()
        {
            global::Renlarex.Dds.NativeInterface.Generated.DDS_ChannelSettings_t native = default(global::Renlarex.Dds.NativeInterface.Generated.DDS_ChannelSettings_t);
            global::Renlarex.Dds.NativeInterface.Generated.DDS_ChannelSettings_t.initialize(out native);
            try
            {
                // This calls the constructor directly rather than FromNativeDelegate. Static
                // initializers run in textual order and Default is declared before that delegate
                // field, so the delegate would still be null at this point.
                return new global::Renlarex.Dds.Core.Policy.ChannelSettings(ref native);
            }
            finally
            {
                global::Renlarex.Dds.NativeInterface.Generated.DDS_ChannelSettings_t.finalize(ref native);
            }
        }

        /// <summary>
        /// Created once during type initialization and then shared, so every access returns the
        /// same instance.
        /// </summary>
        public static Renlarex.Dds.Core.Policy.ChannelSettings Default { get; } = global::Renlarex.Dds.Core.Policy.ChannelSettings.CreateDefault();
        /// <summary>
        /// Wraps the static FromNative and ToNative below in the delegate types the sequence
        /// helpers take, the same way this class passes TransportMulticastSettings' delegates for
        /// its own list.
        /// </summary>
        internal static readonly global::Renlarex.Dds.NativeInterface.Helpers.FromNativeDelegate<global::Renlarex.Dds.Core.Policy.ChannelSettings, global::Renlarex.Dds.NativeInterface.Generated.DDS_ChannelSettings_t> FromNativeDelegate = new global::Renlarex.Dds.NativeInterface.Helpers.FromNativeDelegate<global::Renlarex.Dds.Core.Policy.ChannelSettings, global::Renlarex.Dds.NativeInterface.Generated.DDS_ChannelSettings_t>(FromNative);
        internal static readonly global::Renlarex.Dds.NativeInterface.Helpers.ToNativeDelegate<global::Renlarex.Dds.Core.Policy.ChannelSettings, global::Renlarex.Dds.NativeInterface.Generated.DDS_ChannelSettings_t> ToNativeDelegate = new global::Renlarex.Dds.NativeInterface.Helpers.ToNativeDelegate<global::Renlarex.Dds.Core.Policy.ChannelSettings, global::Renlarex.Dds.NativeInterface.Generated.DDS_ChannelSettings_t>(ToNative);

        public Renlarex.Dds.Core.Policy.ChannelSettings With(System.Action<Renlarex.Dds.Core.Policy.ChannelSettingsBuilder> build)
        {
            Renlarex.Dds.Core.Policy.ChannelSettingsBuilder builder = new Renlarex.Dds.Core.Policy.ChannelSettingsBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_ChannelSettings_t native)
        {
            // The sequence goes out through an out parameter, so the helper assigns
            // native.multicast_settings itself. TransportMulticastSettings.ToNativeDelegate
            // converts each element.
            this.MulticastSettings.ToNative<global::Renlarex.Dds.Core.Policy.TransportMulticastSettings, global::Renlarex.Dds.NativeInterface.Generated.DDS_TransportMulticastSettings_t, global::Renlarex.Dds.NativeInterface.Generated.DDS_TransportMulticastSettingsSeq>(out native.multicast_settings, global::Renlarex.Dds.Core.Policy.TransportMulticastSettings.ToNativeDelegate);
            global::Renlarex.Dds.NativeInterface.Helpers.StringHelper.ToNative(this.FilterExpression, ref native.filter_expression);
            native.priority = this.Priority;
        }

        public override int GetHashCode()
        {
            System.HashCode hash = new System.HashCode();
            // Only the multicast count is hashed. This agrees with SequenceEqual in Equals,
            // because equal sequences always have equal counts.
            hash.Add(this.MulticastSettings.Count);
            hash.Add(this.FilterExpression);
            hash.Add(this.Priority);
            return hash.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return this.Equals(other as Renlarex.Dds.Core.Policy.ChannelSettings);
        }

        public bool Equals(Renlarex.Dds.Core.Policy.ChannelSettings other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Multicast settings must match in order. FilterExpression uses string ==, which
            // compares contents and treats two nulls as equal.
            return this.MulticastSettings.SequenceEqual(other.MulticastSettings) && 
                this.FilterExpression == other.FilterExpression && 
                this.Priority == other.Priority;
        }


    /// <summary>
    /// Static form of the native constructor, bound by FromNativeDelegate.
    /// </summary>
    internal static global::Renlarex.Dds.Core.Policy.ChannelSettings FromNative(ref Renlarex.Dds.NativeInterface.Generated.DDS_ChannelSettings_t native)
    {
        return new Renlarex.Dds.Core.Policy.ChannelSettings(ref native);
    }

    /// <summary>
    /// Static form of the instance ToNative, bound by ToNativeDelegate. It calls a method on
    /// managed, so a null argument throws NullReferenceException.
    /// </summary>
    internal static void ToNative(Renlarex.Dds.Core.Policy.ChannelSettings managed, ref Renlarex.Dds.NativeInterface.Generated.DDS_ChannelSettings_t native)
    {
        managed.ToNative(ref native);
    }
    } // class ChannelSettings

} // namespace Renlarex.Dds.Core.Policy
