/*
 * Mutable counterpart of Profile that is turned back into one by passing the builder to the
 * Profile constructor in Build. The public constructor turns each of the three string lists into
 * an ImmutableList builder, so entries can be added or removed in place, and copies the flags. The
 * internal constructor leaves the list builders null.
 */
using System.Collections.Immutable;

namespace Renlarex.Dds.Core.Policy
{
    // -----------------------------------------------------------------------
    // ProfileBuilder
    // -----------------------------------------------------------------------

    /// <summary>
    /// Builder for values of type <see cref="Profile"/>.
    /// </summary>
    public sealed class ProfileBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileBuilder"/> class.
        /// </summary>
        ///
        /// <param name="data">Initial builder property values.</param>
        public ProfileBuilder(Profile data)
        {
            // ToBuilder starts from the list's current entries, and edits made through the builder
            // leave the immutable list held by data unchanged.
            StringProfile = data.StringProfile.ToBuilder();
            UrlProfile = data.UrlProfile.ToBuilder();
            IgnoreUserProfile = data.IgnoreUserProfile;
            IgnoreEnvironmentProfile = data.IgnoreEnvironmentProfile;
            IgnoreResourceProfile = data.IgnoreResourceProfile;
            StringProfileDtd = data.StringProfileDtd.ToBuilder();
            IgnoreIsDefaultQosAttribute = data.IgnoreIsDefaultQosAttribute;
        }

        internal ProfileBuilder() { }

        public ImmutableList<string>.Builder StringProfile { get; set; }
        public ImmutableList<string>.Builder UrlProfile { get; set; }
        public bool IgnoreUserProfile { get; set; }
        public bool IgnoreEnvironmentProfile { get; set; }
        public bool IgnoreResourceProfile { get; set; }
        /// <summary>
        /// Only code in this assembly can set this property and IgnoreIsDefaultQosAttribute, though
        /// the public constructor still copies both from data.
        /// </summary>
        internal ImmutableList<string>.Builder StringProfileDtd { get; set; }
        internal bool IgnoreIsDefaultQosAttribute { get; set; }

        public Profile Build()
        {
            return new Profile(this);
        }
    }
}
