namespace Renlarex.Dds.Core.Policy
{
    // -----------------------------------------------------------------------
    // PresentationBuilder
    // -----------------------------------------------------------------------

    /// <summary>
    /// Builder for values of type <see cref="Presentation"/>.
    /// </summary>
    public sealed class PresentationBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationBuilder"/> class.
        /// </summary>
        ///
        /// <param name="data">Initial builder property values.</param>
        public PresentationBuilder(Presentation data)
        {
            // All four settings are copied as they stand; the builder checks no combination of
            // them, such as dropping incomplete coherent sets while coherent access is off.
            AccessScope = data.AccessScope;
            CoherentAccess = data.CoherentAccess;
            OrderedAccess = data.OrderedAccess;
            DropIncompleteCoherentSet = data.DropIncompleteCoherentSet;
        }

        /// <summary>
        /// Every flag starts false and AccessScope at its enum default.
        /// </summary>
        internal PresentationBuilder() { }

        public PresentationAccessScopeKind AccessScope { get; set; }
        public bool CoherentAccess { get; set; }
        public bool OrderedAccess { get; set; }
        public bool DropIncompleteCoherentSet { get; set; }

        /// <summary>
        /// Produces a new immutable value from the current settings.
        /// </summary>
        public Presentation Build()
        {
            return new Presentation(this);
        }
    }
}
