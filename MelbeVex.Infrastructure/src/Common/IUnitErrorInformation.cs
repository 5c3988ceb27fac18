/*
 * Reads error strings for a Unit, builds info strings from an element name, info text, fall count
 * or category, and sets info on a Unit for a category without returning anything.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System.Collections.Generic;

namespace MelbeVex.Infrastructure.Common;
public interface IUnitErrorInformation
{
	IList<string> GetUnitErrors(Unit unit);
	string GetUnitInfo2(string elementName, string info, Category category);
	string SetFallToInfo(string info, int fallIn);
	void SetUnitInfo(Unit unit, Category category);
	void SetUnitInfoFromInfo1(Unit unit, Category category);
}
