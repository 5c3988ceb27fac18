using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements;

#region Using

#endregion Using

/// <summary>
/// Maps a podium rank to a medal type.
/// </summary>
public class MedalRank : IMedalRank
{
    /// <summary>
    /// Gets the medal from rank.
    /// </summary>
    /// <param name="rank">The rank.</param>
    /// <returns></returns>
    public simpleMedalType GetMedalFromRank(int rank)
    {
        // Every rank other than 1 and 2 maps to bronze, so callers must filter to ranks 1..3
        // first.
        return rank switch { 1 => simpleMedalType.ME_GOLD, 2 => simpleMedalType.ME_SILVER, _ => simpleMedalType.ME_BRONZE };
    }
}
