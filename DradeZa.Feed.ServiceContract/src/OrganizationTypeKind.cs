using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Implicit values run from IF 1 to OTHERAFFILIATION 6. The trailing comma adds no member.
    /// </summary>
    public enum OrganizationTypeKind
    {
        /// <summary>
        /// Undefined Organization Type
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// International Federation
        /// </summary>
        IF,

        /// <summary>
        /// National Olympic Comittee
        /// </summary>
        NOC,

        /// <summary>
        /// National Paralympic Comittee
        /// </summary>
        NPC,

        /// <summary>
        /// Club
        /// </summary>
        CLUB,

        /// <summary>
        /// University / college
        /// </summary>
        UNIVERSITY,

        /// <summary>
        /// Other affiliation
        /// </summary>
        OTHERAFFILIATION,
    }
}
