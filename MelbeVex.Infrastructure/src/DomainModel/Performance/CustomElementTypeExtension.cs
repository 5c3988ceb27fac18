using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using MelbeVex.Infrastructure.Common;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

/// <summary>
/// Tells whether an abbreviation names a custom element (one that carries its own element type)
/// of a given type. The elements come from the element cache registered in the container; without
/// a container or element cache every abbreviation is a standard one.
/// </summary>
public static class CustomElementTypeExtension
{
    public static bool IsElementType(this string abbreviation, SkatingElementType elementType)
    {
        return FindCustomElements(abbreviation).Any(element => element switch
        {
            ElementSinglePair singlePair => singlePair.Type == elementType,
            ElementIceDance iceDance => iceDance.Type == elementType,
            ElementSoloIceDance soloIceDance => soloIceDance.Type == elementType,
            _ => false
        });
    }

    public static bool IsSynchronizedElementType(this string abbreviation, SynchronizedSkatingElementType elementType)
    {
        return FindCustomElements(abbreviation).OfType<ElementSynchronizedSkating>().Any(element => element.Type == elementType);
    }

    private static IEnumerable<Element> FindCustomElements(string abbreviation)
    {
        if (string.IsNullOrEmpty(abbreviation) || !ServiceLocator.IsLocationProviderSet)
        {
            return Enumerable.Empty<Element>();
        }

        var elementCache = ServiceLocator.Current.GetAllInstances<IElementCache>().FirstOrDefault();
        var elements = elementCache?.GetAllElements() ?? [];
        return elements.Where(element => element.IsCustom() && string.Equals(element.Abbreviation, abbreviation, StringComparison.OrdinalIgnoreCase));
    }
}
