/*
 * Turns a nullable category type into a music group and into the element groups of the short and
 * free segments, through three switch extensions that share no state and may be called in any
 * order. Men and Ladies always land in the same group. Singles and pairs also get the same element
 * group for both segments, so only the dance and synchronized types give different short and free
 * results.
 */
using ServiceContracts.Events.Categories;
using ServiceContracts.Settings;

namespace ServiceContracts.SkatingScoreCalculation.Judges
{
    /// <summary>
    /// Picks the music and element groups of a category type, which the planned elements request
    /// needs. Types outside singles, pairs, ice dance, solo ice dance and synchronized skating, and
    /// a missing type, give None.
    /// </summary>
    public static class CategoryTypeExtensions
    {
        /// <summary>
        /// One music group serves both segments, so this method has no short and free variants.
        /// </summary>
        public static MusicGroupDto GetMusicGroupFromCategoryType(this CategoryTypeDto? categoryType)
        {
            switch (categoryType)
            {
                case CategoryTypeDto.Men:
                case CategoryTypeDto.Ladies:
                    return MusicGroupDto.Singles;
                case CategoryTypeDto.Pairs:
                    return MusicGroupDto.Pairs;
                case CategoryTypeDto.IceDance:
                    return MusicGroupDto.IceDance;
                case CategoryTypeDto.SoloIceDance:
                    return MusicGroupDto.SoloIceDance;
                case CategoryTypeDto.SynchronizedSkating:
                    return MusicGroupDto.SynchronizedSkating;
                default:
                    return MusicGroupDto.None;
            }
        }

        /// <summary>
        /// For example, IceDance gives RhythmDance here but FreeDance from GetElementGroupFree, and
        /// SynchronizedSkating gives SynchronizedSkatingShortProgram here.
        /// </summary>
        public static ElementGroupDto GetElementGroupShort(this CategoryTypeDto? categoryType)
        {
            switch (categoryType)
            {
                case CategoryTypeDto.Men:
                case CategoryTypeDto.Ladies:
                    return ElementGroupDto.Singles;
                case CategoryTypeDto.Pairs:
                    return ElementGroupDto.Pairs;
                case CategoryTypeDto.IceDance:
                    return ElementGroupDto.RhythmDance;
                case CategoryTypeDto.SoloIceDance:
                    return ElementGroupDto.SoloRhythmDance;
                case CategoryTypeDto.SynchronizedSkating:
                    return ElementGroupDto.SynchronizedSkatingShortProgram;
                default:
                    return ElementGroupDto.None;
            }
        }

        /// <summary>
        /// Singles and pairs give the same groups as in GetElementGroupShort; only the dance and
        /// synchronized cases differ.
        /// </summary>
        public static ElementGroupDto GetElementGroupFree(this CategoryTypeDto? categoryType)
        {
            switch (categoryType)
            {
                case CategoryTypeDto.Men:
                case CategoryTypeDto.Ladies:
                    return ElementGroupDto.Singles;
                case CategoryTypeDto.Pairs:
                    return ElementGroupDto.Pairs;
                case CategoryTypeDto.IceDance:
                    return ElementGroupDto.FreeDance;
                case CategoryTypeDto.SoloIceDance:
                    return ElementGroupDto.SoloFreeDance;
                case CategoryTypeDto.SynchronizedSkating:
                    return ElementGroupDto.SynchronizedSkatingFreeSkating;
                default:
                    return ElementGroupDto.None;
            }
        }
    }
}
