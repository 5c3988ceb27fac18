/*
 * Builds skating elements from an ISUCalcFS XML document: each Element node of the standard or
 * custom list becomes an ImportElement, whose one-letter ELM_GROUP code picks the Element subtype
 * in ConvertToElement. Numeric attributes are parsed as absolute decimals, and missing
 * grade-of-execution values are marked with decimal.MinValue or decimal.MaxValue so FillGoe skips
 * them. From Season1920 on, ScaleOfValueCalc computes a scale of value first and explicit XML
 * grades are laid over it. Elements with an unknown group come back null and are dropped.
 */
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Mapping.Performance;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace MelbeVex.Settings.Importer.Xml
{
    public class XmlImporter : IXmlImporter
    {
        /// <summary>
        /// Legacy one-letter group codes read from ELM_GROUP; GetGroup maps them to ElementGroup
        /// and GetLegacyGroup maps back, so a new group needs a case in both.
        /// </summary>
        private const string FREE_DANCE = "I";  
        private const string PAIRS = "P";

        private const string PATTERN_DANCE_WITH_KEY_POINT = "D";
        private const string PATTERN_DANCE_WITHOUT_KEY_POINT = "C";
        private const string RHYTHM_DANCE = "R";

        private const string SINGLES = "S";
        private const string SOLO_FREE_DANCE = "H";

        private const string SOLO_PATTERN_DANCE_WITH_KEY_POINT = "B";
        private const string SOLO_PATTERN_DANCE_WITHOUT_KEY_POINT = "A";
        private const string SOLO_RHYTHM_DANCE = "Q";

        private const string SYNCHRONIZED_SKATING_FREE_SKATING = "T";
        private const string SYNCHRONIZED_SKATING_SHORT_PROGRAM = "U";

        /// <summary>
        /// Has to be assigned before any conversion with calculateSov true, since each Create
        /// method calls it without a null check.
        /// </summary>
        public IScaleOfValueCalc ScaleOfValueCalc { get; set; }
        
        /// <summary>
        /// Dispatches on the group to one of four Create methods, then copies group and sort code
        /// onto the result. Groups without a case, such as ElementGroup.None, leave result null,
        /// which is returned as is.
        /// </summary>
        public Element ConvertToElement(ImportElement importElement, Season season, bool calculateSov)
        {
            Element result = null;
            var elementGroup = importElement.Group;
            var sortCode = importElement.SortCode;

            switch (elementGroup)
            {
                case ElementGroup.Singles:
                case ElementGroup.Pairs:
                    result = CreateElementSinglePair(importElement, season, calculateSov, importElement.UseAsCustom);
                    result.Group = elementGroup;
                    result.SortCode = sortCode;
                    break;
                case ElementGroup.PatternDanceWithoutKeyPoint:
                case ElementGroup.FreeDance:
                case ElementGroup.PatternDanceWithKeyPoint:
                case ElementGroup.RhythmDance:
                    result = CreateElementIceDance(importElement, season, calculateSov, importElement.UseAsCustom);
                    result.Group = elementGroup;
                    result.SortCode = sortCode;
                    break;
                case ElementGroup.SoloFreeDance:
                case ElementGroup.SoloPatternDanceWithKeyPoint:
                case ElementGroup.SoloRhythmDance:
                case ElementGroup.SoloPatternDanceWithoutKeyPoint:
                    result = CreateElementSoloIceDance(importElement, season, calculateSov, importElement.UseAsCustom);
                    result.Group = elementGroup;
                    result.SortCode = sortCode;
                    break;
                case ElementGroup.SynchronizedSkatingShortProgram:
                case ElementGroup.SynchronizedSkatingFreeSkating:
                    result = CreateElementSynchronizedSkating(importElement, calculateSov, importElement.UseAsCustom);
                    result.Group = elementGroup;
                    result.SortCode = sortCode;
                    break;
            }

            // Only custom elements get the imported name, stored as the long name under both
            // generator keys.
            if (!importElement.UseAsCustom || result == null) return result;
            var name = importElement.Name;
            result.AdditionalNames.Add("PrintNamesGenerator", new ElementName { LongName = name });
            result.AdditionalNames.Add("TelevisionNamesGenerator", new ElementName { LongName = name });
            
            return result;
        }
        
        /// <summary>
        /// Only custom elements carry a type: others get null, and a custom type string that names
        /// no SkatingElementType member, or is null, becomes SkatingElementType.None.
        /// </summary>
        public SkatingElementType? GetElementType(ImportElement importElement, bool isCustom)
        {
            if (!isCustom) return null;
            return Enum.TryParse(importElement.Type, out SkatingElementType skatingElementType) ? skatingElementType : SkatingElementType.None;
        }

        /// <summary>
        /// Inverse of GetGroup; any group without a code, including None, yields a single space.
        /// </summary>
        public string GetLegacyGroup(ElementGroup group)
        {
            switch (group)
            {
                case ElementGroup.Singles:
                    return SINGLES;
                case ElementGroup.Pairs:
                    return PAIRS;
                case ElementGroup.RhythmDance:
                    return RHYTHM_DANCE;
                case ElementGroup.FreeDance:
                    return FREE_DANCE; 
                case ElementGroup.PatternDanceWithKeyPoint:
                    return PATTERN_DANCE_WITH_KEY_POINT;
                case ElementGroup.PatternDanceWithoutKeyPoint:
                    return PATTERN_DANCE_WITHOUT_KEY_POINT;
                case ElementGroup.SynchronizedSkatingShortProgram:
                    return SYNCHRONIZED_SKATING_SHORT_PROGRAM;
                case ElementGroup.SynchronizedSkatingFreeSkating:
                    return SYNCHRONIZED_SKATING_FREE_SKATING;
                case ElementGroup.SoloPatternDanceWithKeyPoint:
                    return SOLO_PATTERN_DANCE_WITH_KEY_POINT;
                case ElementGroup.SoloPatternDanceWithoutKeyPoint:
                    return SOLO_PATTERN_DANCE_WITHOUT_KEY_POINT;
                case ElementGroup.SoloRhythmDance:
                    return SOLO_RHYTHM_DANCE; 
                case ElementGroup.SoloFreeDance:
                    return SOLO_FREE_DANCE;
                default:
                    return " ";
            }
        }
        
        /// <summary>
        /// Works like GetElementType, but every "Sys_" is removed from the type string first, so
        /// "Sys_X" is parsed as "X".
        /// </summary>
        public SynchronizedSkatingElementType? GetSynchronizedElementType(ImportElement importElement, bool isCustom)
        {
            if (!isCustom) return null;
            return Enum.TryParse(importElement.Type.Replace("Sys_", string.Empty), out SynchronizedSkatingElementType synchronizedSkatingElementType) ? synchronizedSkatingElementType : SynchronizedSkatingElementType.None;
        }

        /// <summary>
        /// Reads Element_List with every entry treated as non-custom.
        /// </summary>
        public IList<Element> ParseContent(string xmlFileContent, Season season)
        {
            return Parse(xmlFileContent, season, false);
        }

        /// <summary>
        /// Reads Custom_Element_List instead of Element_List, treating every entry as custom.
        /// </summary>
        public IList<Element> ParseCustomContent(string xmlFileContent, Season season)
        {
            return CustomParse(xmlFileContent, season);
        }
        
        /// <summary>
        /// Returns the ISUCalcFS root's elm_version, falling back to syselm_version when that is
        /// missing or empty. Malformed XML or another root name leaves the initial value because
        /// every exception is swallowed, while a root with neither attribute yields null.
        /// </summary>
        public string ParseVersion(string xmlFileContent)
        {
            var version = "";

            try
            {
                var parsedXml = XDocument.Parse(xmlFileContent);

                var iSUCalcFsElement = parsedXml.XPathSelectElement("ISUCalcFS");
                if (iSUCalcFsElement == null) return version;

                var elmVersion = iSUCalcFsElement.Attribute("elm_version")?.Value;
                if (string.IsNullOrEmpty(elmVersion)) elmVersion = iSUCalcFsElement.Attribute("syselm_version")?.Value;
                
                version = elmVersion;
            }
            catch (Exception) { }
            
            return version;
        }

        /// <summary>
        /// Same list as ParseContent, but every entry is treated as custom, so it gets a type and
        /// the extra names.
        /// </summary>
        public IList<Element> ParseTestContent(string xmlFileContent, Season season)
        {
            return Parse(xmlFileContent, season, true);
        }

        private Element CreateElementFrom(XElement xElement, Season season, bool isCustom)
        {
            #region CREATE GOES

            // Negative grades Five through One come from ELM_VAL8, ELM_VAL9, ELM_VAL1, ELM_VAL2
            // and ELM_VAL3; a missing or unparsable attribute becomes decimal.MinValue, the value
            // FillGoe skips.
            var goeMinus = new ScaleOfValueGradeOfExecution
            {
                Five = ParsePossibleNegativeFrom(xElement.Attribute("ELM_VAL8")?.Value) ?? decimal.MinValue,
                Four = ParsePossibleNegativeFrom(xElement.Attribute("ELM_VAL9")?.Value) ?? decimal.MinValue,
                Three = ParsePossibleNegativeFrom(xElement.Attribute("ELM_VAL1")?.Value) ?? decimal.MinValue,
                Two = ParsePossibleNegativeFrom(xElement.Attribute("ELM_VAL2")?.Value) ?? decimal.MinValue,
                One = ParsePossibleNegativeFrom(xElement.Attribute("ELM_VAL3")?.Value) ?? decimal.MinValue
            };

            // Positive grades One through Five come from ELM_VAL5, ELM_VAL6, ELM_VAL7, ELM_VAL10
            // and ELM_VAL11, with decimal.MaxValue marking a missing value.
            var goePlus = new ScaleOfValueGradeOfExecution
            {
                One = ParsePossibleNegativeFrom(xElement.Attribute("ELM_VAL5")?.Value) ?? decimal.MaxValue,
                Two = ParsePossibleNegativeFrom(xElement.Attribute("ELM_VAL6")?.Value) ?? decimal.MaxValue,
                Three = ParsePossibleNegativeFrom(xElement.Attribute("ELM_VAL7")?.Value) ?? decimal.MaxValue,
                Four = ParsePossibleNegativeFrom(xElement.Attribute("ELM_VAL10")?.Value) ?? decimal.MaxValue,
                Five = ParsePossibleNegativeFrom(xElement.Attribute("ELM_VAL11")?.Value) ?? decimal.MaxValue
            };

            #endregion

            // Base value and calculated base value become 0 when absent, while the text fields
            // stay null.
            var importElement = new ImportElement
            {
                Group = GetGroup(xElement.Attribute("ELM_GROUP")?.Value),
                SortCode = xElement.Attribute("ELM_SORT")?.Value,
                Type = xElement.Attribute("ELM_TYPE")?.Value,
                BaseValue = GetBaseValue(xElement),
                BaseValueCalc = GetBaseValueCalc(xElement),
                Abbreviation = GetAbbreviation(xElement),
                Name = xElement.Attribute("ELM_NAME")?.Value,
                GoeMinus = goeMinus,
                GoePlus = goePlus,
                UseAsCustom = isCustom
            };
            
            SetDifficultyCombinations(xElement, importElement);

            // The scale-of-value calculation runs only for Season1920 and later seasons; earlier
            // ones use the XML values alone.
            return ConvertToElement(importElement, season, season >= Season.Season1920);
        }
        
        /// <summary>
        /// Each Create method keeps one order: copy base values with empty grade tables, optionally
        /// run the calculation, which returns the element to use from then on, then FillGoe so
        /// grades present in the XML override calculated ones.
        /// </summary>
        private Element CreateElementIceDance(ImportElement importElement, Season season, bool calculateSov, bool isCustom)
        {
            Element element = new ElementIceDance { Type = GetElementType(importElement, isCustom) };
            SetBaseValues(importElement, element);

            if (calculateSov)
            {
                element = ScaleOfValueCalc.SovForIceDanceElement(element, season);
            }

            return FillGoe(importElement, element);
        }

        private Element CreateElementSinglePair(ImportElement importElement, Season season, bool calculateSov, bool isCustom)
        {
            Element element = new ElementSinglePair { Type = GetElementType(importElement, isCustom) };
            SetBaseValues(importElement, element);

            if (calculateSov)
            {
                element = ScaleOfValueCalc.SovForSinglesAndPairsElement(element, season);
            }

            return FillGoe(importElement, element);
        }

        /// <summary>
        /// Solo dance uses the same ice dance calculation as couples dance.
        /// </summary>
        private Element CreateElementSoloIceDance(ImportElement importElement, Season season, bool calculateSov, bool isCustom)
        {
            Element element = new ElementSoloIceDance { Type = GetElementType(importElement, isCustom) };
            SetBaseValues(importElement, element);

            if (calculateSov)
            {
                element = ScaleOfValueCalc.SovForIceDanceElement(element, season);
            }

            return FillGoe(importElement, element);
        }

        private Element CreateElementSynchronizedSkating(ImportElement importElement, bool calculateSov, bool isCustom)
        {
            var element = new ElementSynchronizedSkating { Type = GetSynchronizedElementType(importElement, isCustom) };
            SetBaseValues(importElement, element);
            // The import element's combination list is reused, and each entry is linked back to
            // this element before the calculation runs.
            element.DifficultyCombinations = importElement.DifficultyCombinations;
            foreach (var item in element.DifficultyCombinations)
            {
                item.ElementSynchronizedSkating = element;
            }

            if (calculateSov)
            {
                // This calculation takes no season, and its result is cast back to
                // ElementSynchronizedSkating.
                element = (ElementSynchronizedSkating) ScaleOfValueCalc.SovForSynchronizedSkatingElement(element);
            }

            return FillGoe(importElement, element);
        }

        private IList<Element> CustomParse(string xmlFileContent, Season season)
        {
            IEnumerable<XElement> elementsElement = new List<XElement>();

            var xDocument = XDocument.Parse(xmlFileContent);
            // Descendants looks anywhere in the document, but the XPath below matches only lists
            // directly under an ISUCalcFS root; otherwise the empty list stands. XDocument.Parse
            // throws on malformed XML, unlike ParseVersion.
            if (xDocument.Descendants("Custom_Element_List").Any())
            {
                elementsElement = xDocument.XPathSelectElements("ISUCalcFS/Custom_Element_List/Element");
            }

            // Nulls from unknown groups are filtered out here.
            return elementsElement.Select(element => CreateElementFrom(element, season, true)).Where(element => element != null).ToList();
        }
        
        /// <summary>
        /// Copies each grade that was present in the XML. With ELM_VAL8 missing,
        /// importElement.GoeMinus.Five is MinValue, so element.GoeMinus.Five keeps whatever
        /// SetBaseValues or the calculation left.
        /// </summary>
        private static Element FillGoe(ImportElement importElement, Element element)
        {
            if (importElement.GoeMinus.Five != decimal.MinValue) element.GoeMinus.Five = importElement.GoeMinus.Five;
            if (importElement.GoeMinus.Four != decimal.MinValue) element.GoeMinus.Four = importElement.GoeMinus.Four; 
            if (importElement.GoeMinus.Three != decimal.MinValue) element.GoeMinus.Three = importElement.GoeMinus.Three;
            if (importElement.GoeMinus.Two != decimal.MinValue) element.GoeMinus.Two = importElement.GoeMinus.Two; 
            if (importElement.GoeMinus.One != decimal.MinValue) element.GoeMinus.One = importElement.GoeMinus.One;

            if (importElement.GoePlus.One != decimal.MaxValue) element.GoePlus.One = importElement.GoePlus.One; 
            if (importElement.GoePlus.Two != decimal.MaxValue) element.GoePlus.Two = importElement.GoePlus.Two; 
            if (importElement.GoePlus.Three != decimal.MaxValue) element.GoePlus.Three = importElement.GoePlus.Three;
            if (importElement.GoePlus.Four != decimal.MaxValue) element.GoePlus.Four = importElement.GoePlus.Four;
            if (importElement.GoePlus.Five != decimal.MaxValue) element.GoePlus.Five = importElement.GoePlus.Five;

            return element;
        }

        private static string GetAbbreviation(XElement xElement)
        {
            return xElement.Attribute("ELM_SNAME")?.Value;
        }

        private static decimal GetBaseValue(XElement xElement)
        {
            // ELM_VAL4 holds the base value; absent or unparsable text gives 0.
            return ParsePossibleNegativeFrom(xElement.Attribute("ELM_VAL4")?.Value) ?? 0.0m;
        }

        private static decimal GetBaseValueCalc(XElement xElement)
        {
            return ParsePossibleNegativeFrom(xElement.Attribute("ELM_CALCBV")?.Value) ?? 0.0m;
        }

        /// <summary>
        /// A null or unrecognised code yields None, which ConvertToElement turns into a null
        /// element.
        /// </summary>
        private static ElementGroup GetGroup(string legacyGroup)
        {
            switch (legacyGroup)
            {
                case SINGLES:
                    return ElementGroup.Singles;
                case PAIRS:
                    return ElementGroup.Pairs;
                case RHYTHM_DANCE:
                    return ElementGroup.RhythmDance;
                case FREE_DANCE: 
                    return ElementGroup.FreeDance;
                case PATTERN_DANCE_WITH_KEY_POINT: 
                    return ElementGroup.PatternDanceWithKeyPoint;
                case PATTERN_DANCE_WITHOUT_KEY_POINT:
                    return ElementGroup.PatternDanceWithoutKeyPoint;
                case SYNCHRONIZED_SKATING_SHORT_PROGRAM:
                    return ElementGroup.SynchronizedSkatingShortProgram; 
                case SYNCHRONIZED_SKATING_FREE_SKATING:
                    return ElementGroup.SynchronizedSkatingFreeSkating;
                case SOLO_PATTERN_DANCE_WITH_KEY_POINT:
                    return ElementGroup.SoloPatternDanceWithKeyPoint;
                case SOLO_PATTERN_DANCE_WITHOUT_KEY_POINT:
                    return ElementGroup.SoloPatternDanceWithoutKeyPoint;
                case SOLO_RHYTHM_DANCE:
                    return ElementGroup.SoloRhythmDance;
                case SOLO_FREE_DANCE:
                    return ElementGroup.SoloFreeDance;
                default:
                    return ElementGroup.None;
            }
        }

        private IList<Element> Parse(string xmlFileContent, Season season, bool isCustom)
        {
            IEnumerable<XElement> elementsElement = new List<XElement>();

            var xDocument = XDocument.Parse(xmlFileContent);
            // Same gate as in CustomParse, applied to the standard list.
            if (xDocument.Descendants("Element_List").Any())
            {
                elementsElement = xDocument.XPathSelectElements("ISUCalcFS/Element_List/Element");
            }

            return elementsElement.Select(element => CreateElementFrom(element, season, isCustom)).Where(element => element != null).ToList();
        }

        /// <summary>
        /// Parses with the invariant culture, allowing whitespace, a leading sign, parentheses, a
        /// decimal point and thousands separators, then drops the sign: "-1.50" and "(1.50)" both
        /// give 1.50, and "1,234.5" gives 1234.5. Null, empty or exponent forms give null.
        /// </summary>
        private static decimal? ParsePossibleNegativeFrom(string value)
        {
            bool successful = decimal.TryParse(value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowParentheses | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out decimal result);
            return successful ? Math.Abs(result) : (decimal?) null;
        }

        private static void SetBaseValues(ImportElement importElement, Element element)
        {
            element.BaseValue = importElement.BaseValue;
            element.BaseValueCalc = importElement.BaseValueCalc;
            element.Abbreviation = importElement.Abbreviation;
            // Empty grade tables that the calculation and FillGoe then fill.
            element.GoeMinus = new ScaleOfValueGradeOfExecution();
            element.GoePlus = new ScaleOfValueGradeOfExecution();
        }

        /// <summary>
        /// Adds one DifficultyCombination per ElmLevel child of ElmLevel_List, in document order,
        /// named from ELL_DETAIL; without that list the import element's collection is left
        /// unchanged.
        /// </summary>
        private static void SetDifficultyCombinations(XContainer xElement, ImportElement importElement)
        {
            var hasElmLevelList = xElement.Element("ElmLevel_List")?.Elements("ElmLevel");
            if (hasElmLevelList == null) return;
            
            foreach (var element in hasElmLevelList)
            {
                var difficultyCombination = new DifficultyCombination
                {
                    Name = element.Attribute("ELL_DETAIL")?.Value
                };
                importElement.DifficultyCombinations.Add(difficultyCombination);
            }
        }
    }
}
