
namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// BOTH is 3, a separate value rather than a combination of LEFT and RIGHT.
    /// </summary>
    public enum PersonHandednessKind
    {
        /// <summary>
        /// Undefined PersonHandednessKind
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// LEFT PersonHandednessKind
        /// </summary>
        LEFT = 1,

        /// <summary>
        /// RIGHT PersonHandednessKind
        /// </summary>
        RIGHT = 2,

        /// <summary>
        /// BOTH PersonHandednessKind
        /// </summary>
        BOTH = 3
    }
}
