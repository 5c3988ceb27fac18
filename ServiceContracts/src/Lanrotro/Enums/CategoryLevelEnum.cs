/*
 * Lists category levels; with implicit numbering Senior is 0, so it is the default value.
 */
namespace ServiceContracts.Lanrotro.Enums
{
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
        Custom
    }
}
