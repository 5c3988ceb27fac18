/*
 * Looks up element definitions by abbreviation, scoped either by a segment or by an ElementGroup.
 * It also provides lists of elements per discipline and version strings for the element sets. Init
 * is exposed apart from the lookups, and FindElement and FindElementName return nullable elements.
 */
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common
{
    public interface IElementCache
    {
        Element? FindElement(string abbreviation, Segment segment);
        /// <summary>
        /// ElementGroup is a flag enum, so a combined value such as AllIceDance can be passed here.
        /// </summary>
        Element? FindElement(string abbreviation, ElementGroup group);
        Element? FindElementName(string abbreviation, ElementGroup group);
        Element? FindElementName(string abbreviation, Segment segment);
        List<Element> GetAllElements();
        string GetElementVersion();
        List<ElementIceDance> GetIceDanceElements();
        List<ElementSinglePair> GetSinglesPairsElements();
        List<ElementSoloIceDance> GetSoloIceDanceElements();
        string GetSynchronizedElementVersion();
        List<ElementSynchronizedSkating> GetSynchronizedSkatingElements();
        void Init();
    }
}
