namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Explicit codes run 0 to 6. WBGT is 6.
    /// </summary>
    public enum BaseTemperatureCodeKind
    {
        /// <summary>
        /// from Undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// from Air
        /// </summary>
        AIR = 1,

        /// <summary>
        /// from Ice
        /// </summary>
        ICE = 2,

        /// <summary>
        /// from Snow
        /// </summary>
        SNOW = 3,

        /// <summary>
        /// from Water
        /// </summary>
        WATER = 4,

        /// <summary>
        /// from Sand
        /// </summary>
        SAND = 5,

        /// <summary>
        /// from WBGT
        /// </summary>
        WBGT = 6
    }
}
