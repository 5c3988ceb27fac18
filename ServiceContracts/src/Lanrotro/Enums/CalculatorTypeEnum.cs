namespace ServiceContracts.Lanrotro.Enums
{
    /// <summary>
    /// Calculation rules of a category. The names match the stored calculator types, which the
    /// category is mapped to by name.
    /// </summary>
    public enum CalculatorTypeEnum
    {
        Default,
        SinglesAndPairs,
        IceDance,
        SynchronizedSkating,
        SoloIceDance
    }
}
