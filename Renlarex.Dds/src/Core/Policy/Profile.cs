/*
 * Holds profile settings: two string lists for inline profiles and profile URLs, and three
 * switches for ignoring user, environment and resource profiles. It also has two internal fields,
 * a DTD string list and a flag for the is-default QoS attribute. Values come from a ProfileBuilder
 * through With, or from the native profile policy, whose string sequences are copied into
 * immutable lists. The default is built once by initializing a native struct, reading it and
 * finalizing it. Equality and hashing look only at the five public values.
 */
namespace Renlarex.Dds.Core.Policy
{
    using System;
    using System.Collections.Immutable;
    using System.Linq;

    using Renlarex.Dds.NativeInterface.Generated;
    using Renlarex.Dds.NativeInterface.Helpers;
    
    using Omg.Dds.Core.Policy;
    using Omg.Dds.Core;

    public sealed class Profile : IEquatable<Profile>
    {
        #region ValueProperty

        public ImmutableList<string> StringProfile
        {
            get;
        }

        public ImmutableList<string> UrlProfile
        {
            get;
        }

        public bool IgnoreUserProfile
        {
            get;
        }

        public bool IgnoreEnvironmentProfile
        {
            get;
        }

        public bool IgnoreResourceProfile
        {
            get;
        }

        #endregion ValueProperty

        internal ImmutableList<string> StringProfileDtd
        {
            get;
        }

        internal bool IgnoreIsDefaultQosAttribute
        {
            get;
        }

        /// <summary>
        /// Initializes a native struct and copies it into a managed Profile. Finalize sits in the
        /// finally block, so it runs even if the copy throws. The copy has to finish before
        /// finalize runs, because the constructor reads the native sequences.
        /// </summary>
        private static Profile CreateDefault()
        {
            DDS_ProfileQosPolicy ret = default;
            DDS_ProfileQosPolicy.initialize(out ret);
            try
            {
                return new Profile(ref ret);
            }
            finally
            {
                DDS_ProfileQosPolicy.finalize(ref ret);
            }
        }

        #region Constructors

        /// <summary>
        /// ToImmutable freezes each builder list, so the profile keeps a snapshot that does not
        /// change with the builder.
        /// </summary>
        internal Profile(ProfileBuilder data)
        {
            StringProfile = data.StringProfile.ToImmutable();
            UrlProfile = data.UrlProfile.ToImmutable();
            IgnoreUserProfile = data.IgnoreUserProfile;
            IgnoreEnvironmentProfile = data.IgnoreEnvironmentProfile;
            IgnoreResourceProfile = data.IgnoreResourceProfile;
            StringProfileDtd = data.StringProfileDtd.ToImmutable();
            IgnoreIsDefaultQosAttribute = data.IgnoreIsDefaultQosAttribute;
        }

        #endregion Constructors

        public Profile With(
            Action<ProfileBuilder> build)
        {
            var builder = new ProfileBuilder(this);

            build(builder);

            return builder.Build();
        }

        #region NativeHandling

        internal Profile(ref DDS_ProfileQosPolicy native)
        {
            // Each native string sequence is copied into a new immutable list of managed strings.
            StringProfile = CStringSeq.FromNative(ref native.string_profile).ToImmutableList();
            UrlProfile = CStringSeq.FromNative(ref native.url_profile).ToImmutableList();
            IgnoreUserProfile = native.ignore_user_profile.FromNative();
            IgnoreEnvironmentProfile = native.ignore_environment_profile.FromNative();
            IgnoreResourceProfile = native.ignore_resource_profile.FromNative();
            StringProfileDtd = CStringSeq.FromNative(ref native.string_profile_dtd).ToImmutableList();
            IgnoreIsDefaultQosAttribute = native.ignore_is_default_qos_attribute.FromNative();
        }

        /// <summary>
        /// Writes all seven fields, including the two internal ones that equality ignores.
        /// </summary>
        internal void ToNative(ref DDS_ProfileQosPolicy native)
        {
            CStringSeq.ToNative(
                StringProfile,
                ref native.string_profile);
            CStringSeq.ToNative(
                UrlProfile,
                ref native.url_profile);
            native.ignore_user_profile = IgnoreUserProfile.ToNative();
            native.ignore_environment_profile = IgnoreEnvironmentProfile.ToNative();
            native.ignore_resource_profile = IgnoreResourceProfile.ToNative();
            CStringSeq.ToNative(
                StringProfileDtd,
                ref native.string_profile_dtd);
            native.ignore_is_default_qos_attribute = IgnoreIsDefaultQosAttribute.ToNative();
        }

        #endregion NativeHandling

        #region ObjectOverridables

        /// <summary>
        /// Hashes the list counts rather than their contents. This stays consistent with Equals,
        /// because equal lists have equal counts.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = default;

            hash = HashCode.Combine(
                    StringProfile.Count,
                    UrlProfile.Count,
                    IgnoreUserProfile,
                    IgnoreEnvironmentProfile,
                    IgnoreResourceProfile);

            return hash;
        }

        public override bool Equals(object? other)
            => Equals(other as Profile);

        public bool Equals(Profile? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The internal DTD list and the is-default attribute flag are left out, so two
            // profiles that differ only there compare equal.
            return 
                StringProfile.SequenceEqual(other.StringProfile)
                && UrlProfile.SequenceEqual(other.UrlProfile)
                && (IgnoreUserProfile == other.IgnoreUserProfile)
                && (IgnoreEnvironmentProfile == other.IgnoreEnvironmentProfile)
                && (IgnoreResourceProfile == other.IgnoreResourceProfile);
        }

        /// <summary>
        /// Computed once when the type is initialized, so each access returns the same instance.
        /// </summary>
        public static Profile Default
        {
            get;
        } = CreateDefault();

        #endregion ObjectOverridables
    }
}
