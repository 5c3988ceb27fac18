namespace MelbeVex.Infrastructure
{
    /// <summary>
    /// SWAN welvitor cache
    /// </summary>
    public interface IWelvitorCache
    {
        /// <summary>
        /// SwapAsianNamesForTv
        /// </summary>
        bool SwapAsianNamesForTv { get; set; }
    }
}
