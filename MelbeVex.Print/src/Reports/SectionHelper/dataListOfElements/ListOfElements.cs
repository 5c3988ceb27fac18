/*
 * Produces the rows of the list-of-elements report section. For each element group it takes the
 * cached elements of that group, sorts them by SortCode and turns each into a dataElementsValues
 * row with abbreviation, long name, base value and the five plus and minus GOE values.
 * CreateListOfElementsSection picks the groups from the category's type when built with a
 * category, or takes every group when built with a competition event. ElementCache, TypeFinder,
 * NameFinder and LongNameFinder are settable properties that must be assigned before the section
 * is created, because every row is built through them. Synchronized skating rows are expanded into
 * one line per difficulty combination.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using NHibernate.Criterion;
using NHibernate.Linq;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.dataListOfElements
{
    [OrisCode(PrintTable.xdatalistofelements, PrintTable.ylistofelements)]
    public class ListOfElements : IDataListOfElementsSectionCreator
    {
        /// <summary>
        /// Only one of these two fields is set, depending on which constructor was used, and the
        /// category takes precedence when the groups are chosen.
        /// </summary>
        private readonly Category _category;
        private readonly CompetitionEvent _competitionEvent;

        /// <summary>
        /// Supplies the element lists that each group is filtered from.
        /// </summary>
        public IElementCache ElementCache { get; set; }
        public ILongNameFinder LongNameFinder { get; set; }
        public INameFinder NameFinder { get; set; }
        public ITypeFinder TypeFinder { get; set; }

        /// <summary>
        /// A null category falls through to the all-groups path, which then finds no event and
        /// returns an empty list.
        /// </summary>
        public ListOfElements(Category category)
        {
            _category = category;
        }

        public ListOfElements(CompetitionEvent competitionEvent)
        {
            _competitionEvent = competitionEvent;
        }


        /// <summary>
        /// With a category, the groups follow its type, and several groups are concatenated in the
        /// fixed order listed, each already sorted by SortCode. A category type not listed here
        /// throws ArgumentOutOfRangeException. Without a category the result comes from
        /// CreateForAllCategories.
        /// </summary>
        public IList<dataElementsValues> CreateListOfElementsSection()
        {
            List<dataElementsValues> allElements = new List<dataElementsValues>();

            if (_category != null)
            {
                switch (_category.Type)
                {
                    case Category.Types.SinglesJ:
                    case Category.Types.SinglesS:
                        // Both singles types share the Singles group.
                        return CreateForElementGroup(ElementGroup.Singles);

                    case Category.Types.Pairs:
                        return CreateForElementGroup(ElementGroup.Pairs);

                    case Category.Types.IceDance:
                        allElements.AddRange(CreateForElementGroup(ElementGroup.FreeDance));
                        allElements.AddRange(CreateForElementGroup(ElementGroup.IceDanceChlTw));
                        allElements.AddRange(CreateForElementGroup(ElementGroup.IceDancePD));
                        allElements.AddRange(CreateForElementGroup(ElementGroup.IceDanceOD));
                        return allElements;

                    case Category.Types.SynchronizedSkating:
                        allElements.AddRange(CreateForElementGroup(ElementGroup.SyncSkatingLines));
                        allElements.AddRange(CreateForElementGroup(ElementGroup.SyncSkatingCircles));
                        return allElements;

                    case Category.Types.SoloIceDance:
                        allElements.AddRange(CreateForElementGroup(ElementGroup.SoloIceDance_OD));
                        allElements.AddRange(CreateForElementGroup(ElementGroup.SoloIceDance_PD));
                        allElements.AddRange(CreateForElementGroup(ElementGroup.SoloFreeDance));
                        allElements.AddRange(CreateForElementGroup(ElementGroup.SoloIceDance_CH));
                        return allElements;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            allElements = CreateForAllCategories();
            return allElements;
        }

        /// <summary>
        /// Concatenates every group in a fixed order, singles first and synchronized skating last.
        /// The event is only checked for null and is not read otherwise, so a null event yields an
        /// empty list rather than the full catalogue.
        /// </summary>
        private List<dataElementsValues> CreateForAllCategories()
        {
            List<dataElementsValues> allElements = new List<dataElementsValues>();

            if (_competitionEvent == null)
            {
                return allElements;
            }

            allElements.AddRange(CreateForElementGroup(ElementGroup.Singles));
            allElements.AddRange(CreateForElementGroup(ElementGroup.Pairs));
            allElements.AddRange(CreateForElementGroup(ElementGroup.FreeDance));
            allElements.AddRange(CreateForElementGroup(ElementGroup.IceDanceChlTw));
            allElements.AddRange(CreateForElementGroup(ElementGroup.IceDancePD));
            allElements.AddRange(CreateForElementGroup(ElementGroup.IceDanceOD));
            allElements.AddRange(CreateForElementGroup(ElementGroup.SoloIceDance_OD));
            allElements.AddRange(CreateForElementGroup(ElementGroup.SoloIceDance_PD));
            allElements.AddRange(CreateForElementGroup(ElementGroup.SoloFreeDance));
            allElements.AddRange(CreateForElementGroup(ElementGroup.SoloIceDance_CH));
            allElements.AddRange(CreateForElementGroup(ElementGroup.SyncSkatingLines));
            allElements.AddRange(CreateForElementGroup(ElementGroup.SyncSkatingCircles));

            return allElements;
        }

        /// <summary>
        /// Returns the rows of one group, filtered with == against the requested group and ordered
        /// by SortCode. Each element family has its own cache accessor, and synchronized skating
        /// has its own type lookup.
        /// </summary>
        private List<dataElementsValues> CreateForElementGroup(ElementGroup elementGroup)
        {
            List<dataElementsValues> allElements = new List<dataElementsValues>();

            switch (elementGroup)
            {
                case ElementGroup.Singles:
                case ElementGroup.Pairs:

                    // Singles and pairs share one cache list and are told apart only by Group.
                    IOrderedEnumerable<ElementSinglePair> singlePairsElements = ElementCache.GetSinglesPairsElements()
                        .Where(x => x.Group == elementGroup)
                        .OrderBy(x => x.SortCode);

                    allElements.AddRange(singlePairsElements.Select(pair =>
                    {
                        dataElementsValues data = GetElementData(pair);
                        // The looked-up type is cast to char and trimmed, so a whitespace type
                        // character becomes an empty string in the row.
                        char type = (char)TypeFinder.GetSkatingElementType(data.Abbreviation);
                        data.Type = type.ToString().Trim();
                        return data;
                    }));
                    break;

                case ElementGroup.FreeDance:
                case ElementGroup.IceDanceChlTw:
                case ElementGroup.IceDancePD:
                case ElementGroup.IceDanceOD:

                    foreach (ElementIceDance ice in ElementCache.GetIceDanceElements().Where(x => x.Group == elementGroup)
                        .OrderBy(x => x.SortCode))
                    {
                        dataElementsValues data = GetElementData(ice);
                        char type = (char)TypeFinder.GetSkatingElementType(data.Abbreviation);
                        data.Type = type.ToString().Trim();


                        allElements.Add(data);
                    }
                    break;

                case ElementGroup.SyncSkatingLines:
                case ElementGroup.SyncSkatingCircles:

                    foreach (ElementSynchronizedSkating sync in ElementCache.GetSynchronizedSkatingElements().Where(x => x.Group == elementGroup)
                        .OrderBy(x => x.SortCode))
                    {
                        dataElementsValues data = GetElementData(sync);
                        // Synchronized skating uses its own type lookup rather than
                        // GetSkatingElementType.
                        char type = (char)TypeFinder.GetSynchronizedSkatingElementType(data.Abbreviation);
                        data.Type = type.ToString().Trim();

                        // Type and AbbreviationWithoutLevel are already taken from the element's
                        // own abbreviation before the first combination's name replaces it. An
                        // element with no difficulty combinations adds no row at all. For
                        // combinations A, B and C the element yields three rows: the full row
                        // showing A, then two rows carrying only B and C.
                        bool first = true;
                        foreach (DifficultyCombination combination in sync.DifficultyCombinations)
                        {
                            if (first)
                            {
                                // This is the first combination - use the same line like the global element
                                data.Abbreviation = combination.Name;
                                // This is the element's own row, so its base value and GOE columns
                                // appear beside the first combination only.
                                allElements.Add(data);
                                first = false;
                            }
                            else
                            {
                                // This elementen are combination only and should be placed right under first line where is described global element
                                dataElementsValues elementsValuesCombination = new dataElementsValues
                                {
                                    Abbreviation = combination.Name
                                };
                                allElements.Add(elementsValuesCombination);
                            }
                        }
                    }
                    break;

                case ElementGroup.SoloIceDance_OD:
                case ElementGroup.SoloIceDance_PD:
                case ElementGroup.SoloFreeDance:
                case ElementGroup.SoloIceDance_CH:

                    // Solo ice dance rows are built the same way as ice dance rows, from their own
                    // cache list.
                    foreach (ElementSoloIceDance soloElement in ElementCache.GetSoloIceDanceElements().Where(x => x.Group == elementGroup).OrderBy(x => x.SortCode))
                    {
                        dataElementsValues data = GetElementData(soloElement);
                        char type = (char)TypeFinder.GetSkatingElementType(data.Abbreviation);
                        data.Type = type.ToString().Trim();


                        allElements.Add(data);
                    }
                    break;

                // Zero and the combined values of each family are accepted but produce an empty
                // list, while any other value throws.
                case 0:
                case ElementGroup.Singles | ElementGroup.Pairs:
                case ElementGroup.FreeDance | ElementGroup.IceDanceChlTw | ElementGroup.IceDancePD | ElementGroup.IceDanceOD:
                case ElementGroup.SyncSkatingLines | ElementGroup.SyncSkatingCircles:
                case ElementGroup.SoloIceDance_OD | ElementGroup.SoloIceDance_PD | ElementGroup.SoloFreeDance | ElementGroup.SoloIceDance_CH:
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(elementGroup), elementGroup, null);
            }

            return allElements;
        }

        /// <summary>
        /// Maps the fields shared by every element kind and leaves Type for the caller to fill.
        /// CategoryType is the description of the element's group, and the base value and each GOE
        /// step are formatted with ToPrintScoreWithZero.
        /// </summary>
        private dataElementsValues GetElementData(Element element)
        {
            return new dataElementsValues
            {
                CategoryType = element.Group.GetDescriptionValue(),
                Abbreviation = element.Abbreviation,
                AbbreviationWithoutLevel = NameFinder.GetNameWithoutLevel(element.Abbreviation),
                ElementName = LongNameFinder.GetLongNameFrom(element),
                BaseValue = element.GetBaseValue().ToPrintScoreWithZero(),
                ElementSort = element.SortCode,
                Plus1 = element.GoePlus.One.ToPrintScoreWithZero(),
                Plus2 = element.GoePlus.Two.ToPrintScoreWithZero(),
                Plus3 = element.GoePlus.Three.ToPrintScoreWithZero(),
                Plus4 = element.GoePlus.Four.ToPrintScoreWithZero(),
                Plus5 = element.GoePlus.Five.ToPrintScoreWithZero(),
                Minus1 = element.GoeMinus.One.ToPrintScoreWithZero(),
                Minus2 = element.GoeMinus.Two.ToPrintScoreWithZero(),
                Minus3 = element.GoeMinus.Three.ToPrintScoreWithZero(),
                Minus4 = element.GoeMinus.Four.ToPrintScoreWithZero(),
                Minus5 = element.GoeMinus.Five.ToPrintScoreWithZero()
            };
        }
    }
}
