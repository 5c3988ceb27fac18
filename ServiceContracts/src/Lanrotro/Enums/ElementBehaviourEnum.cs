namespace ServiceContracts.Lanrotro.Enums
{
    /// <summary>
    /// Behaviour of an element within a layout row or group.
    /// </summary>
    public enum ElementBehaviourEnum
    {
        /// <summary>
        /// Matched by name, case-insensitively, on read.
        /// </summary>
        Hot,
        Replace,
        Multi,
    }
}
