namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// FIELD and GOALKEEPER separate player uniforms, and ALL is 1.
    /// </summary>
    public enum BaseUniformPartPersonKind
    {
        /// <summary>
        /// undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// all
        /// </summary>
        ALL = 1,

        /// <summary>
        /// The field players only uniform (as different colour)
        /// </summary>
        FIELD = 2,

        /// <summary>
        /// The goalkeeper uniform (different)
        /// </summary>
        GOALKEEPER = 3,

        /// <summary>
        /// Referee
        /// </summary>
        REFEREE = 4
    }
}
