namespace Renlarex.Dds.Core.Policy
{
    // -----------------------------------------------------------------------
    // OwnershipBuilder
    // -----------------------------------------------------------------------

    /// <summary>
    /// Builder for values of type <see cref="Ownership"/>.
    /// </summary>
    public sealed class OwnershipBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OwnershipBuilder"/> class.
        /// </summary>
        ///
        /// <param name="data">Initial builder property values.</param>
        public OwnershipBuilder(Ownership data)
        {
            // Only the kind is copied here; strength lives in its own builder and value.
            Kind = data.Kind;
        }

        /// <summary>
        /// Parameterless construction leaves Kind at the enum's default member.
        /// </summary>
        internal OwnershipBuilder() { }

        public OwnershipKind Kind { get; set; }

        public Ownership Build()
        {
            return new Ownership(this);
        }
    }

    // -----------------------------------------------------------------------
    // OwnershipStrength
    // -----------------------------------------------------------------------

    /// <summary>
    /// Builder for values of type <see cref="OwnershipStrength"/>.
    /// </summary>
    public sealed class OwnershipStrengthBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OwnershipStrengthBuilder"/> class.
        /// </summary>
        ///
        /// <param name="data">Initial builder property values.</param>
        public OwnershipStrengthBuilder(OwnershipStrength data)
        {
            Value = data.Value;
        }

        /// <summary>
        /// Value starts at zero when no source value is given.
        /// </summary>
        internal OwnershipStrengthBuilder() { }

        /// <summary>
        /// Plain int with no range check in the builder; any bound is left to whatever consumes the
        /// built value.
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// Builds a new value from the current Value; later edits to the builder do not reach
        /// values already built.
        /// </summary>
        public OwnershipStrength Build()
        {
            return new OwnershipStrength(this);
        }
    }
}
