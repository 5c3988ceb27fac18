namespace ServiceContracts.Lanrotro.Enums
{
    /// <summary>
    /// Senior is the default value zero.
    /// </summary>
    public enum CategoryLevelEnum
    {
        Senior,
        Junior,
        SeniorElite12,
        AdvancedNovice,
        IntermediateNovice,
        BasicNovice,
        Adult,
        MixedAge,
        Masters,
        Custom,
        // Category levels the federation hub (041) maps to the stored category levels.
        Undefined,
        Youth,
        Promises,
        Neoface,
        Paw,
        Juvenile,
        Beginner,
        Novice
    }
}
