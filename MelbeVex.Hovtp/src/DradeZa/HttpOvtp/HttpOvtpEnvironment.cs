namespace DradeZa.HttpOvtp
{
    /// <summary>
    /// Unknown is 0, so an unset environment reads as Unknown rather than Test.
    /// </summary>
    public enum HttpOvtpEnvironment
    {
        /// <summary>
        /// The unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The test.
        /// </summary>
        Test = 1,

        /// <summary>
        /// The production.
        /// </summary>
        Production = 2
    }
}
