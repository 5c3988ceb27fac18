
namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Explicit values match the implicit numbering of BaseXOfYStatusKind. Keep both enums aligned
    /// if a value is added.
    /// </summary>
    public enum BaseCupInfoStatusKind
    {
        /// <summary>
        /// Undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// From StartList
        /// </summary>
        STARTLIST = 1,

        /// <summary>
        /// From Live
        /// </summary>
        LIVE = 2,

        /// <summary>
        /// From Intermediate
        /// </summary>
        INTERMEDIATE = 3,

        /// <summary>
        /// From Unconfirmed
        /// </summary>
        UNCONFIRMED = 4,

        /// <summary>
        /// From Unofficial
        /// </summary>
        UNOFFICIAL = 5,

        /// <summary>
        /// From Official
        /// </summary>
        OFFICIAL = 6,

        /// <summary>
        /// From Partial
        /// </summary>
        PARTIAL = 7,

        /// <summary>
        /// From Protested
        /// </summary>
        PROTESTED = 8,

        /// <summary>
        /// From Provisional
        /// </summary>
        PROVISIONAL = 9,

        /// <summary>
        /// From Projected
        /// </summary>
        PROJECTED = 10
    }
}
