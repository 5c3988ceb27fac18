namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// PERSON, ANIMAL, EQUIPMENT and TEAM are numbered 1 to 4.
    /// </summary>
    public enum ParticipantTypeKind
    {
        /// <summary>
        /// UNDEFINED
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// PERSON
        /// </summary>
        PERSON = 1,

        /// <summary>
        /// ANIMAL
        /// </summary>
        ANIMAL = 2,

        /// <summary>
        /// EQUIPMENT
        /// </summary>
        EQUIPMENT = 3,

        /// <summary>
        /// TEAM
        /// </summary>
        TEAM = 4
    }
}
