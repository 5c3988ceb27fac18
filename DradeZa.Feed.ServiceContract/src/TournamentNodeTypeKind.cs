using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Implicit values run from TOURNAMENT 1 to SUBUNIT 9. PERIOD is 10 and INTERMEDIATE is 11
    /// despite their declared order, and SESSION is 12. A new implicit member after SUBUNIT would
    /// collide with PERIOD.
    /// </summary>
    public enum TournamentNodeTypeKind
    {
        /// <summary>
        /// Undefined Tournament Node Type
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// Tournament
        /// </summary>
        TOURNAMENT,

        /// <summary>
        /// Season
        /// </summary>
        SEASON,

        /// <summary>
        /// Competition
        /// </summary>
        COMPETITION,

        /// <summary>
        /// Discipline
        /// </summary>
        DISCIPLINE,

        /// <summary>
        /// Gender
        /// </summary>
        GENDER,

        /// <summary>
        /// Event
        /// </summary>
        EVENT,

        /// <summary>
        /// Phase (Round, Series, SuperFinal, Final)
        /// </summary>
        PHASE,

        /// <summary>
        /// Heat
        /// </summary>
        UNIT,

        /// <summary>
        /// SubUnit
        /// </summary>
        SUBUNIT,

        /// <summary>
        /// Intermediate
        /// </summary>
        INTERMEDIATE = 11,

        /// <summary>
        /// Period
        /// </summary>
        PERIOD = 10,

        /// <summary>
        /// Session
        /// </summary>
        SESSION = 12,

        /// <summary>
        /// Ceremony
        /// </summary>
        CEREMONY = 13
    }
}
