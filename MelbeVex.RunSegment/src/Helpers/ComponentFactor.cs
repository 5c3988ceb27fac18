/*
 * Picks the multiplier for a segment's component score from the segment's category type, its level
 * and the segment type, under one of two rule sets. GetComponentFactor is the only public entry
 * point. It reads the season through the segment's category, event and competition setting,
 * chooses the older helpers or the 2223 helpers for that discipline, and returns the helper's
 * value. Each helper is a static lookup over fixed decimal constants and keeps no state, so calls
 * can come in any order. A null segment, and any combination a helper does not list, yields the
 * neutral factor of 1.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;

namespace MelbeVex.RunSegment.Helpers
{
    /// <summary>Provides factors to be used in calculation of segment component score.</summary>
    public class ComponentFactor : IComponentFactor
    {
        #region Variables and Constants

        /// <summary>
        /// Neutral multiplier, returned for a null segment, for any unlisted type, level or segment
        /// combination, and wherever the rules give exactly 1.
        /// </summary>
        private const decimal DEFAULT_FACTOR = 1M;

        #endregion

        #region Methods

        /// <summary>
        /// Dispatches on season first, then on category type. For example, a Senior Men free
        /// segment in a season after Season1819 goes to GetFactorForSingles2223 and returns 3.33,
        /// while the same segment in Season1819 goes to GetFactorForSingles and returns 2.
        /// </summary>
        public decimal GetComponentFactor(Segment segment)
        {
            if (segment == null)
            {
                // Returning here means no segment property is read for a null segment.
                return DEFAULT_FACTOR;
            }

            // May be null; the season check below reaches it only through null-conditional access.
            Category category = segment.ParentCategory;

            // A null category, event or setting makes this lifted comparison false, so it falls to
            // the newer rule set, as the rules take the newest season then; a null category's Type
            // reaches the default and yields the neutral factor. Ordering
            // matters: every season at or before S80182019 uses the older rules and every later
            // season uses the 2223 methods, so an added season is placed by its position in the
            // enum.
            if (category?.ParentEvent?.CompetitionSetting?.Season <= Season.Season1819)
            {
                // The comparison above is true only when category and its whole chain are
                // non-null, so category.Type is read here without a null check.
                switch (category.Type)
                {
                    case Types.Men:
                    case Types.Ladies:
                        return GetFactorForSingles(segment);

                    case Types.Pairs:
                        return GetFactorForPairs(segment);

                    case Types.SoloIceDance:
                    case Types.IceDance:
                        return GetFactorForIceDance(segment);

                    case Types.SynchronizedSkating:
                        return GetFactorForSynchronizedSkating(segment);
                }
            }
            else
            {
                switch (category?.Type)
                {
                    case Types.Men:
                    case Types.Ladies:
                        return GetFactorForSingles2223(segment);

                    case Types.Pairs:
                        return GetFactorForPairs2223(segment);

                    case Types.SoloIceDance:
                    case Types.IceDance:
                        return GetFactorForIceDance2223(segment);

                    case Types.SynchronizedSkating:
                        return GetFactorForSynchronizedSkating2223(segment);
                    default:
                        return DEFAULT_FACTOR;
                }
            }

            // Reached only from the older branch, when the category type matches none of its
            // cases; the newer branch returns from its own default.
            return DEFAULT_FACTOR;
        }

        /// <summary>
        /// Older ice dance rules depend on segment type alone, except that a free dance in a
        /// category where IsNoviceCategory is true keeps 1 instead of 1.2.
        /// </summary>
        private static decimal GetFactorForIceDance(Segment segment)
        {
            switch (segment.SegmentType)
            {
                case Segment.Types.Short:
                    return 0.8M;

                case Segment.Types.Free:
                    return segment.ParentCategory.IsNoviceCategory() ? DEFAULT_FACTOR : 1.2M;

                case Segment.Types.PatternDanceWithKeyPoint:
                case Segment.Types.PatternDanceWithoutKeyPoint:
                    return 0.7M;

                default:
                    return DEFAULT_FACTOR;
            }
        }

        /// <summary>
        /// Newer ice dance rules key on segment type, then level. A Junior free dance gives 2 and
        /// an Advanced Novice free dance 1.33, while a Basic Novice short dance falls through to 1.
        /// </summary>
        private static decimal GetFactorForIceDance2223(Segment segment)
        {
            var segmentType = segment.SegmentType;

            switch (segmentType)
            {
                case Segment.Types.Short:

                    switch (segment.ParentCategory.Level)
                    {
                        case Levels.Senior:
                        case Levels.Junior:
                            return 1.33M;
                    }

                    return DEFAULT_FACTOR;

                case Segment.Types.Free:

                    switch (segment.ParentCategory.Level)
                    {
                        case Levels.Senior:
                        case Levels.Junior:
                            return 2M;

                        case Levels.AdvancedNovice:
                            return 1.33M;
                    }

                    return DEFAULT_FACTOR;

                case Segment.Types.PatternDanceWithKeyPoint:
                case Segment.Types.PatternDanceWithoutKeyPoint:

                    // The pattern dance factors fall below 1 for the listed lower
                    // levels and are 1 elsewhere.
                    switch (segment.ParentCategory.Level)
                    {
                        case Levels.BasicNovice:
                        case Levels.IntermediateNovice:
                            return 0.7M;

                        case Levels.AdvancedNovice:
                            return 0.93M;
                    }

                    return DEFAULT_FACTOR;

                default:
                    return DEFAULT_FACTOR;
            }
        }

        /// <summary>
        /// Basic Novice pairs get 2 for every segment type. Every other level gets 1.6 when
        /// IsFreeSegment is true and 0.8 otherwise, including for pattern dance segments.
        /// </summary>
        private static decimal GetFactorForPairs(Segment segment)
        {
            if (segment.ParentCategory.Level == Levels.BasicNovice)
            {
                return 2M;
            }

            return segment.IsFreeSegment() ? 1.6M : 0.8M;
        }

        /// <summary>
        /// Newer pair rules set short and free factors by level. Basic Novice is listed only for
        /// the free segment, so a Basic Novice short returns 1 while its free returns 1.33.
        /// </summary>
        private static decimal GetFactorForPairs2223(Segment segment)
        {
            Category.Levels level = segment.ParentCategory!.Level;
            var         segmentType = segment.SegmentType;

            switch (segmentType)
            {
                case Segment.Types.Short:
                    switch (level)
                    {
                        case Levels.Senior:
                        case Levels.Junior:
                            return 1.33M;

                        case Levels.AdvancedNovice:
                            return 1.07M;
                    }

                    return DEFAULT_FACTOR;

                case Segment.Types.Free:
                    switch (level)
                    {
                        case Levels.Senior:
                        case Levels.Junior:
                            return 2.67M;

                        case Levels.BasicNovice:
                            return 1.33M;

                        case Levels.AdvancedNovice:
                            return 2.13M;
                    }

                    return DEFAULT_FACTOR;

                case Segment.Types.PatternDanceWithKeyPoint:
                case Segment.Types.PatternDanceWithoutKeyPoint:
                    return DEFAULT_FACTOR;

                default:
                    return DEFAULT_FACTOR;
            }
        }

        /// <summary>
        /// Older singles rules switch on level first, then on category type and on whether the
        /// segment is free. Levels not listed, such as Championship, give 1.
        /// </summary>
        private static decimal GetFactorForSingles(Segment segment)
        {
            switch (segment.ParentCategory!.Level)
            {
                case Levels.BasicNovice:
                    return 2.5M;

                case Levels.AdvancedNovice:
                    if (segment.ParentCategory.Type == Types.Men)
                    {
                        return segment.IsFreeSegment() ? 1.8M : 0.9M;
                    }

                    return segment.IsFreeSegment() ? 1.6M : 0.8M;

                case Levels.IntermediateNovice:
                    // Intermediate Novice Ladies get 1.7 for short and free alike, while Men at
                    // that level get 2 for free and 1 otherwise.
                    if (segment.ParentCategory.Type == Types.Ladies)
                    {
                        return 1.7M;
                    }

                    return segment.IsFreeSegment() ? 2M : 1M;

                case Levels.Interclub:
                    return 1M;

                case Levels.Senior:
                case Levels.Junior:
                case Levels.Teens:
                    // Senior, Junior and Teens share one rule: Men 2 free or 1 short, any other
                    // type 1.6 free or 0.8 short.
                    if (segment.ParentCategory.Type == Types.Men)
                    {
                        return segment.IsFreeSegment() ? 2M : 1M;
                    }

                    return segment.IsFreeSegment() ? 1.6M : 0.8M;
            }

            return DEFAULT_FACTOR;
        }

        /// <summary>
        /// Newer singles rules check segment type, then level, then whether the category is Men.
        /// Only Men and Ladies reach this method, so each non-Men value is the Ladies factor: an
        /// Advanced Novice free gives Men 2.4 and Ladies 2.13.
        /// </summary>
        private static decimal GetFactorForSingles2223(Segment segment)
        {
            var segmentType = segment.SegmentType;

            switch (segmentType)
            {
                case Segment.Types.Short:
                    switch (segment.ParentCategory.Level)
                    {
                        case Levels.Senior:
                        case Levels.Junior:
                            return segment.ParentCategory.Type == Types.Men ? 1.67M : 1.33M;

                        case Levels.AdvancedNovice:
                            return segment.ParentCategory.Type == Types.Men ? 1.2M : 1.07M;
                    }

                    return DEFAULT_FACTOR;

                case Segment.Types.Free:

                    switch (segment.ParentCategory.Level)
                    {
                        case Levels.Senior:
                        case Levels.Junior:
                            return segment.ParentCategory.Type == Types.Men ? 3.33M : 2.67M;

                        // Basic Novice free has one value for both Men and Ladies, and Basic
                        // Novice has no short case, so its short returns 1.
                        case Levels.BasicNovice:
                            return 1.67M;

                        case Levels.AdvancedNovice:
                            return segment.ParentCategory.Type == Types.Men ? 2.4M : 2.13M;

                        case Levels.IntermediateNovice:
                            return segment.ParentCategory.Type == Types.Men ? 2.0M : 1.7M;
                    }

                    return DEFAULT_FACTOR;

                case Segment.Types.PatternDanceWithKeyPoint:
                case Segment.Types.PatternDanceWithoutKeyPoint:
                    return DEFAULT_FACTOR;

                default:
                    return DEFAULT_FACTOR;
            }
        }

        /// <summary>
        /// Older synchronized rules: a short gives 1.2 for Basic Novice and 0.8 otherwise, and a
        /// free gives 1 for Synchronized_1 and 1.6 for every other level.
        /// </summary>
        private static decimal GetFactorForSynchronizedSkating(Segment segment)
        {
            switch (segment.SegmentType)
            {
                case Segment.Types.Short:
                    return segment.ParentCategory.Level == Levels.BasicNovice ? 1.2M : 0.8M;

                case Segment.Types.Free:
                    return segment.ParentCategory.Level == Levels.Synchronized_1 ? DEFAULT_FACTOR : 1.6M;

                case Segment.Types.PatternDanceWithKeyPoint:
                case Segment.Types.PatternDanceWithoutKeyPoint:
                    return DEFAULT_FACTOR;

                default:
                    return DEFAULT_FACTOR;
            }
        }

        /// <summary>
        /// Newer synchronized rules: the short factor of 1.33 covers only Senior, Junior and Teens.
        /// The free factor is 2.67 for the six listed levels, 2 for Interclub and 1.67 for
        /// Synchronized_1. Any other level gets 1.
        /// </summary>
        private static decimal GetFactorForSynchronizedSkating2223(Segment segment)
        {
            var segmentType = segment.SegmentType;

            switch (segmentType)
            {
                case Segment.Types.Short:

                    switch (segment.ParentCategory.Level)
                    {
                        case Levels.Senior:
                        case Levels.Junior:
                        case Levels.Teens:
                            return 1.33M;
                    }

                    return DEFAULT_FACTOR;

                case Segment.Types.Free:

                    switch (segment.ParentCategory.Level)
                    {
                        case Levels.Senior:
                        case Levels.Junior:
                        case Levels.BasicNovice:
                        case Levels.AdvancedNovice:
                        case Levels.Championship:
                        case Levels.Teens:
                            return 2.67M;

                        case Levels.Interclub:
                            return 2M;

                        case Levels.Synchronized_1:
                            return 1.67M;
                    }

                    return DEFAULT_FACTOR;

                case Segment.Types.PatternDanceWithKeyPoint:
                case Segment.Types.PatternDanceWithoutKeyPoint:
                    return DEFAULT_FACTOR;

                default:
                    return DEFAULT_FACTOR;
            }
        }

        #endregion
    }
}
