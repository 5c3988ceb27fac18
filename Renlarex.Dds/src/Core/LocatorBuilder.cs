namespace Renlarex.Dds.Core
{
    using System.Collections.Immutable;

    /// <summary>
    /// This class stores the parameters of a locator. See
    /// <see cref="Locator"/> for the meaning of the class's properties.
    /// </summary>
    public class LocatorBuilder
    {
        /// <summary>
        /// Copies every field of an existing Locator, so a modified copy can be built without
        /// changing the original.
        /// </summary>
        public LocatorBuilder(Locator data)
        {
            Kind = data.Kind;
            Port = data.Port;
            Address = data.Address;
            // The encapsulation list becomes a mutable builder so it can be edited in place; Build
            // turns the values back into an immutable Locator.
            Encapsulations = data.Encapsulations.ToBuilder();
        }

        /// <summary>
        /// Create a default instance.
        /// </summary>
        internal LocatorBuilder() { }

        /** ***************************************************************  **
         **                             FIELDS                               **
         ** ***************************************************************  **/

        #region Fields

        public int Kind { get; set; }
        public uint Port { get; set; }
        /// <summary>
        /// The address stays an immutable list, so the whole list must be replaced through the
        /// setter rather than edited in place.
        /// </summary>
        public ImmutableList<byte> Address { get; set; }
        internal ImmutableList<ushort>.Builder Encapsulations { get; set; }

        #endregion // Fields

        /** ***************************************************************  **
         **                             METHODS                              **
         ** ***************************************************************  **/

        #region Methods

        #region Builder

        /// <summary>
        /// Builds and returns an immutable <see cref="Locator"/>
        /// with the values of this builder.
        /// </summary>
        public Locator Build() => new Locator(this);

        #endregion // Builder

        #endregion // Methods
    }
}
