namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Implicit values: PDF 1, JPG 2, PNG 3.
    /// </summary>
    public enum BinaryPayloadTypeKind
    {
        /// <summary>
        /// Undefined binary payload type
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// PDF binary payload type
        /// </summary>
        PDF,

        /// <summary>
        /// JPG binary payload type
        /// </summary>
        JPG,

        /// <summary>
        /// PNG binary payload type
        /// </summary>
        PNG
    }
}
