namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Used to edit all fields of a <see cref="Event"/>.
    /// </summary>
    public sealed class EventBuilder
    {
        /// <summary>
        /// Creates a new instance from existing data.
        /// </summary>
        /// <param name="data">Existing data.</param>
        public EventBuilder(Event data)
        {
            // Thread is copied by assignment. Whether it is shared with the source Event depends
            // on whether ThreadSettings is a reference type.
            Thread = data.Thread;
            // InitialCount and MaxCount are not checked against each other here, so InitialCount
            // may exceed MaxCount in the builder.
            InitialCount = data.InitialCount;
            MaxCount = data.MaxCount;
        }

        /// <summary>
        /// This constructor leaves Thread at its type default and both counts at 0.
        /// </summary>
        internal EventBuilder()
        {
        }

        /// <summary>
        /// Indicates the <see cref="Renlarex.Dds.Core.ThreadSettings">ThreadSettings</see> used by
        /// the thread that handles asynchronous events.
        /// </summary>
        // Mutable
        public ThreadSettings Thread { get; set; }

        /// <summary>
        /// See class documentation.
        /// </summary>
        // Mutable
        public int InitialCount { get; set; }

        /// <summary>
        /// See class documentation.
        /// </summary>
        // Mutable
        public int MaxCount { get; set; }

        /// <summary>
        /// Gets a copy of the data.
        /// </summary>
        /// <remarks>
        /// This method allocates new memory and doesn't throw exceptions.
        /// </remarks>
        /// <returns>New instance.</returns>
        public Event Build()
        {
            // The new Event reads Thread, InitialCount and MaxCount at the moment of the call.
            return new Event(this);
        }
    }
}
