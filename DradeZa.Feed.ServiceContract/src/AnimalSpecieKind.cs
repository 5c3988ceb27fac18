namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// HORSE takes the value 1 implicitly.
    /// </summary>
    public enum AnimalSpecieKind
    {
        /// <summary>
        /// Undefined animal specie
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// Horse
        /// </summary>
        HORSE
    }
}
