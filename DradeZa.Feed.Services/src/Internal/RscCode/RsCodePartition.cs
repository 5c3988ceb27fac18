using System.Collections.Generic;

namespace DradeZa.Feed.Services.Internal.RscCode
{
    /// <summary>
    /// The named partitions of a 34 character RSC code, including the grouped ones (event
    /// category, classification, group, event unit) that span several sections.
    /// </summary>
    public enum RsCodePartition
    {
        Discipline,
        Gender,
        Event,
        EventModifier,
        EventCategory,
        Classification,
        HighestClass,
        ClassCount,
        CombinationCounter,
        Age,
        Group,
        Phase,
        EventUnit,
        Unit,
        SubUnit
    }

    /// <summary>
    /// One partition of an RSC code with its neighbours in the code tree; Set writes it back into
    /// the code.
    /// </summary>
    public interface IRsCodePartition
    {
        IRsCodePartition Previous { get; }

        IRsCodePartition Next { get; }

        IRsCodePartition Parent { get; }

        IList<IRsCodePartition> Children { get; }

        string Value { get; }

        bool HasValue { get; }

        RsCodePartition Type { get; }

        void Set(string rsCodePartition);
    }

    /// <summary>
    /// Reads and changes the partitions of one RSC code.
    /// </summary>
    public interface IRSCodesBuilder
    {
        string Get();

        IRsCodePartition Get(RsCodePartition rsCodePartition);
    }
}
