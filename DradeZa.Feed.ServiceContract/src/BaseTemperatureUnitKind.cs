namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// C is 1 and F is 2. UNDEFINED means no unit is given.
    /// </summary>
    public enum BaseTemperatureUnitKind
    {
        /// <summary>
        /// from Undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// from C
        /// </summary>
        C = 1,

        /// <summary>
        /// from F
        /// </summary>
        F = 2
    }
}
