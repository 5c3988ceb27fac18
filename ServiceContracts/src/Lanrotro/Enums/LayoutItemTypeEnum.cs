namespace ServiceContracts.Lanrotro.Enums
{
    /// <summary>
    /// Layout-item <c>type</c>.
    /// </summary>
    public enum LayoutItemTypeEnum
    {
        /// <summary>
        /// Written as "Row" and "Group".
        /// </summary>
        Row,
        Group,
    }
}
