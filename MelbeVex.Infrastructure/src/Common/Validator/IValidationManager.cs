/*
 * Contract for validation XML: a schema check, the title and version read from XML text, names
 * built from a title and version, and the loading of custom and ISU validation documents and ISU
 * pattern dances. The signatures chain rule lookup into steps: the rules for one validation year
 * from a document, then the rule for a segment from those rules, then that rule's info; both
 * lookups return null when there is no match.
 */
using System.Xml.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Validator;

namespace MelbeVex.Infrastructure.Common.Validator;

public interface IValidationManager
{
    string CheckValidationSchema(string xmlContent);

    XDocument GetCustomValidation(string name);

    IList<ValidationDto> GetCustomValidations();

    XDocument GetIsuPatternDances();

    XDocument GetIsuValidation();

    XElement? GetRuleForSegment(XElement rulesForOneYear, Segment segment);

    ValidationRuleInfo GetRuleInfo(XElement ruleForSegment);

    XElement? GetRulesForOneYear(XDocument validation, ValidationYear validationYear);

    XDocument? GetValidation(Segment segment);

    string GetValidationName(string title, string version);

    IList<string> GetValidations(Segment segment);

    string GetValidationTitle(string xmlContent);

    string GetValidationVersion(string xmlContent);
}
