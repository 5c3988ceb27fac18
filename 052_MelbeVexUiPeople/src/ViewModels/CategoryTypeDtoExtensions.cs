namespace MelbeVex.Ui.People.ViewModels
{
    using ServiceContracts.Events.Categories;
    using ServiceContracts.Settings;

    /// <summary>
    /// Default element and music groups of a category type, the client side of the backend's
    /// AutoMapperExtensions; null or unlisted types give None.
    /// </summary>
    public static class CategoryTypeDtoExtensions
    {
        public static ElementGroupDto GetElementGroupFree(this CategoryTypeDto? categoryType)
        {
            switch (categoryType)
            {
                case CategoryTypeDto.Pairs:
                    return ElementGroupDto.Pairs;
                case CategoryTypeDto.IceDance:
                    return ElementGroupDto.FreeDance;
                case CategoryTypeDto.SoloIceDance:
                    return ElementGroupDto.SoloFreeDance;
                case CategoryTypeDto.Men:
                case CategoryTypeDto.Ladies:
                    return ElementGroupDto.Singles;
                case CategoryTypeDto.SynchronizedSkating:
                    return ElementGroupDto.SynchronizedSkatingFreeSkating;
            }

            return ElementGroupDto.None;
        }

        /// <summary>
        /// Matches the free variant except dances use the rhythm groups and synchro uses the
        /// short-program group.
        /// </summary>
        public static ElementGroupDto GetElementGroupShort(this CategoryTypeDto? categoryType)
        {
            switch (categoryType)
            {
                case CategoryTypeDto.Pairs:
                    return ElementGroupDto.Pairs;
                case CategoryTypeDto.IceDance:
                    return ElementGroupDto.RhythmDance;
                case CategoryTypeDto.SoloIceDance:
                    return ElementGroupDto.SoloRhythmDance;
                case CategoryTypeDto.Men:
                case CategoryTypeDto.Ladies:
                    return ElementGroupDto.Singles;
                case CategoryTypeDto.SynchronizedSkating:
                    return ElementGroupDto.SynchronizedSkatingShortProgram;
            }

            return ElementGroupDto.None;
        }

        public static MusicGroupDto GetMusicGroupFromCategoryType(this CategoryTypeDto? categoryType)
        {
            switch (categoryType)
            {
                case CategoryTypeDto.Pairs:
                    return MusicGroupDto.Pairs;
                case CategoryTypeDto.IceDance:
                    return MusicGroupDto.IceDance;
                case CategoryTypeDto.SoloIceDance:
                    return MusicGroupDto.SoloIceDance;
                case CategoryTypeDto.Men:
                case CategoryTypeDto.Ladies:
                    return MusicGroupDto.Singles;
                case CategoryTypeDto.SynchronizedSkating:
                    return MusicGroupDto.SynchronizedSkating;
            }

            return MusicGroupDto.None;
        }
    }
}
