namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Implicit values: OFFICIAL is 3 and TEAMOFFICIAL is 7. Both carry the same summary but are
    /// distinct values.
    /// </summary>
    public enum RegistrationTypeKind
    {
        /// <summary>
        /// Undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// Athlete
        /// </summary>
        ATHLETE,

        /// <summary>
        /// Team
        /// </summary>
        TEAM,

        /// <summary>
        /// Team Official
        /// </summary>
        OFFICIAL,

        /// <summary>
        /// Live Presenter
        /// </summary>
        PRESENTER,

        /// <summary>
        /// Animal
        /// </summary>
        ANIMAL,

        /// <summary>
        /// Forerunner
        /// </summary>
        FORERUNNER,

        /// <summary>
        /// Team Official
        /// </summary>
        TEAMOFFICIAL
    }
}
