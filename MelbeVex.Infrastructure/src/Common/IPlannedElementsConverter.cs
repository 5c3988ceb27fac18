/*
 * Checks and converts PlannedElement lists against an ElementGroup, and looks up a valid
 * abbreviation and decimal base value for a unit string.
 */
using System.Collections.Generic;
using ServiceContracts.Athletes.PerformanceDetails;
using MelbeVex.Infrastructure.BasicComponents;

namespace MelbeVex.Infrastructure.Common;
public interface IPlannedElementsConverter
{
	IList<PlannedElement> CheckElements(ElementGroup group, IList<PlannedElement> units);
	IList<PlannedElement> CreateFromElements(ElementGroup group, IList<PlannedElement> units);
	string GetValidAbbreviation(string unit, ElementGroup group);
	decimal GetValidBaseValue(string unit, ElementGroup group);
}
