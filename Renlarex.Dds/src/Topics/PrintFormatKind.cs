namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// Specifies available sample print formats for Topics.
    /// </summary>
    /// <seealso cref="Topic{T}.ToString()" />
    /// <seealso cref="Topic{T}.ToString(PrintFormatKind)" />
    /// <seealso cref="Topic{T}.ToString(string)" />
    /// <seealso cref="PrintFormatKind" />
    public enum PrintFormatKind
    {
        /// <summary>
        /// Specifies the default sample print format; currently the same as <see
        /// cref="PrintFormatKind.Json"/>.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Specifies the samples should be printed in XML format.
        /// </summary>
        Xml = 1,

        /// <summary>
        /// Specifies the samples should be printed in JSON format.
        /// </summary>
        Json = 2,
    }
}
