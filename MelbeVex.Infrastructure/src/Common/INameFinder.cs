/*
 * String transforms on an executed element name: removing error marks, level or revolution,
 * downgrading the level, and judge- or referee-specific level removal, the latter two also taking
 * a Category.Types value.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common;
public interface INameFinder
{
	string DowngradeLevel(string executedElement);
	string GetNameWithoutErrorMarksAndLevel(string executedElement);
	string GetNameWithoutLevel(string executedElement);
	string GetNameWithoutLevelJudge(Category.Types categoryType, string executedElement);
	string GetNameWithoutLevelReferee(Category.Types categoryType, string executedElement);
	string GetNameWithoutRevolution(string executedElement);
	string RemoveErrorMarks(string executedElement);
}
