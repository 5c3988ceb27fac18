namespace MelbeVex.Settings.Helpers
{
    /// <summary>
    /// A long-name creator for singles, pairs and ice dance elements; LongSinglesPairsIceDanceNameSelector
    /// tries each of them in turn.
    /// </summary>
    public interface ILongSinglesPairsIceDanceNameCreator : ILongNameCreator
    {
    }
}
