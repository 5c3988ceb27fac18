using System.Globalization;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using DradeZa.FigureSkating.Scoring.ServiceContracts;

namespace MelbeVex.ScoringInterface.Helpers
{
    public partial class ElementGroupCreator : IElementGroupCreator
    {
        /// <summary>
        /// Builds one element group per base element of synchronized skating (level and error
        /// marks stripped). Custom element types get only the under-rotation options; every other
        /// group also gets the two deductions. Abbreviations not placed in a group are logged.
        /// </summary>
        public IList<ElementGroupDto> GetElementGroupsSynchronizedSkating(Segment segment)
        {
            var elementGroups = new List<ElementGroupDto>();
            var synchronizedInApp = ElementCache.GetSynchronizedSkatingElements();
            var elementsInApp = new List<string>(synchronizedInApp.Select(element => element.Abbreviation));

            foreach (var synchronizedElements in synchronizedInApp.GroupBy(element => NameFinder.GetNameWithoutErrorMarksAndLevel(element.Abbreviation)))
            {
                if (string.Equals(synchronizedElements.Key, TO_BE_CLARIFIED, StringComparison.InvariantCulture))
                {
                    continue;
                }

                var elements = synchronizedElements.OrderBy(element => element.Abbreviation.Length).ToList();
                var noValueElement = elements.FirstOrDefault(element => TypeFinder.IsNoValueElement(element));
                var elementGroupDto = GetElementGroupDtoSynchronizedSkating(noValueElement);
                var isSpecialType = (noValueElement ?? elements[0]).IsCustom();
                SetNoneVerificationOptions(segment);
                elementGroupDto.ElementGroupType = ElementGroupType.Elements;
                elementGroupDto.ElementList = elements.Select(element =>
                {
                    SetSynchronizedSkatingOptions(element.Abbreviation, isSpecialType);
                    SetSynchronizedSkatingSegmentType(element.Group, elementGroupDto);
                    elementsInApp.Remove(element.Abbreviation);
                    return GetElementWithLevel(element);
                }).OrderBy(element => element.Level).ToList();
                elementGroupDto.OptionList = GetOptionList(elementGroupDto.CategoryGroup)
                    .OrderBy(option => GetSynchronizedSkatingOptionSortOrderFor(option.Code)).ToList();
                elementGroupDto.Sort = noValueElement?.SortCode;
                elementGroups.Add(elementGroupDto);
            }

            elementsInApp.Remove(TO_BE_CLARIFIED);
            if (elementsInApp.Count > 0)
            {
                LoggingWrapper.Error($"Elements remaining {string.Join(", ", elementsInApp)}");
            }

            return elementGroups;
        }

        /// <summary>
        /// The pattern dance sections (no-value codes "1XX" and "2XX") that juniors skate in the
        /// given season; seasons not listed return an empty list.
        /// </summary>
        public IList<string> GetJuniorPatternDanceFor(Season season)
        {
            return season switch
            {
                Season.Season1617 => GetPatternDanceSections("BL"),
                Season.Season1718 => GetPatternDanceSections("CC"),
                Season.Season1819 => GetPatternDanceSections("AT"),
                Season.Season1920 => GetPatternDanceSections("BL"),
                _ => new List<string>()
            };
        }

        /// <summary>
        /// The pattern dance sections that seniors skate in the given season; seasons not listed
        /// return an empty list.
        /// </summary>
        public IList<string> GetSeniorPatternDanceFor(Season season)
        {
            return season switch
            {
                Season.Season1617 => GetPatternDanceSections("MB"),
                Season.Season1718 => GetPatternDanceSections("RH"),
                Season.Season1819 => GetPatternDanceSections("TR"),
                Season.Season1920 => GetPatternDanceSections("FS"),
                Season.Season2021 or Season.Season2122 => GetPatternDanceSections("MB"),
                _ => new List<string>()
            };
        }

        private static List<string> GetPatternDanceSections(string danceCode)
        {
            return ["1" + danceCode.ToUpper(CultureInfo.InvariantCulture), "2" + danceCode.ToUpper(CultureInfo.InvariantCulture)];
        }
    }
}
