/*
 * Loads, checks and queries validation rule XML from two sources: custom documents stored through
 * NHibernate and the ISU document embedded in the assembly. GetValidation picks the source from a
 * segment's verification rule, and GetRulesForOneYear narrows it to one year element.
 * GetRulesForSegment and GetRuleForSegment then pick the rule elements that match the segment's
 * category, level and code index. The hub checks custom XML against an embedded XSD before storing
 * it. Read-only transactions are rolled back instead of committed.
 */
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.XPath;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Validator;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Validator;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Validator.Basic.Boxes;
using NHibernate;
using XmlExtension = MelbeVex.Infrastructure.DtoConverter.XmlExtension;

namespace MelbeVex.Validator;

public class ValidationManager : IValidationManager
{
    public ILoggingWrapper LoggingWrapper { get; set; }
    public IMapper        Mapper          { get; set; }
    public ISessionManager  SessionManager    { get; set; }

    #region IValidationManager Members

    public string CheckValidationSchema(string xmlContent)
    {
        // The schema is an embedded resource of this assembly; if it is missing, that is returned
        // as the error message.
        Stream schemaStream = Assembly.GetAssembly(typeof(ValidationHub))
                                    ?.GetManifestResourceStream($"MelbeVex.Validator.RuleDefinition.RuleDefinition.xsd");

        if (schemaStream == null)
        {
            return "Could not parse rule definition schema";
        }

        XDocument xmlDocument = GetXmlDocument(xmlContent);
        XmlSchemaSet schemaSet = new ();
        // The schema is registered under its target namespace, and the document is checked against
        // that set.
        schemaSet.Add("http://tempuri.org/RuleDefinition.xsd", XmlReader.Create(schemaStream));

        string errorMessage = null;
        // With a handler passed, schema problems do not throw. Each error or warning is logged and
        // overwrites errorMessage, so the last one reported is returned, and a warning alone is
        // enough to make the result non-null.
        xmlDocument.Validate(schemaSet, (_, eventArgs) =>
        {
            string messageToLog = eventArgs.Message;
            switch (eventArgs.Severity)
            {
                case XmlSeverityType.Error:
                {
                    LoggingWrapper.Error("Validation schema", messageToLog);
                    break;
                }
                case XmlSeverityType.Warning:
                {
                    LoggingWrapper.Warn("Validation schema", messageToLog);
                    break;
                }
                default:
                {
                    LoggingWrapper.Error("Validation schema", messageToLog);
                    break;
                }
            }

            errorMessage = $"Could not validate custom validation with rule definition schema: {messageToLog}";
        });

        // Null means the document passed the schema without any message.
        return errorMessage;
    }

    public XDocument GetCustomValidation(string name)
    {
        string xmlContent = string.Empty;
        // A null or empty name returns null without opening a session.
        if (string.IsNullOrEmpty(name))
            return null;

        using (ISession session = SessionManager.GetSession())
        using (ITransaction transaction = session.BeginTransaction())
        {
            Validation customValidation = session.Get<Validation>(name);
            if (customValidation != null)
            {
                xmlContent = customValidation.Content;
            }

            // Only reads happen here, so the transaction is rolled back.
            transaction.Rollback();
        }

        // Covers both an unknown name and a stored entry whose content is empty.
        if (string.IsNullOrEmpty(xmlContent))
        {
            return null;
        }

        XDocument xmlDocument = XDocument.Parse(xmlContent);
        // This goes through XmlExtension.RemoveNamespace, as GetIsuValidation does, so both
        // sources reach callers in the same form.
        XmlExtension.RemoveNamespace(xmlDocument);
        return xmlDocument;
    }

    public IList<ServiceContracts.Validator.ValidationDto> GetCustomValidations()
    {
        using (ISession session = SessionManager.GetSession())
        using (ITransaction transaction = session.BeginTransaction())
        {
            IList<Validation> customValidations = session.QueryOver<Validation>().List();
            // Mapping runs inside the using block, while the session and its entities are still
            // open.
            IList<ServiceContracts.Validator.ValidationDto> result = Mapper.Map<IList<ServiceContracts.Validator.ValidationDto>>(customValidations);

            transaction.Rollback();
            return result;
        }
    }

    public XDocument GetIsuPatternDances()
    {
        XDocument validation = GetIsuValidation();
        // Selects from the document node, so only Year elements directly under a root named
        // Validations are taken. years is null only when the embedded document is missing; no
        // matches give an empty list.
        List<XElement> years = validation?.XPathSelectElements("Validations/Year").ToList();

        if (years == null)
        {
            return null;
        }

        // The list is built before any removal, so detaching elements does not disturb the loop.
        // The document is returned with all those year sections removed.
        for (int i = years.Count - 1; i >= 0; i--)
        {
            XElement year = years[i];
            year.Remove();
        }

        return validation;
    }

    public XDocument GetIsuValidation()
    {
        using Stream xmlStream = Assembly.GetAssembly(typeof (JumpBox))
                                       ?.GetManifestResourceStream($"MelbeVex.Validator.RuleDefinition.Validation.xml");

        // A missing resource gives null, which GetIsuPatternDances and GetRulesForOneYear both
        // turn into null.
        if (xmlStream == null)
        {
            return null;
        }

        // Each call loads a new document from the resource, so callers may change it, as
        // GetIsuPatternDances does.
        XDocument xmlDocument = XDocument.Load(xmlStream);
        XmlExtension.RemoveNamespace(xmlDocument);
        return xmlDocument;
    }

    public XElement GetRuleForSegment(XElement rulesForOneYear, Segment segment)
    {
        List<XElement> rulesForSegment = GetRulesForSegment(rulesForOneYear, segment, segment.ValidationName);

        // Free segments take the first ValidationFree candidate and all others the first
        // ValidationShort; the result is null when none matches.
        return segment.IsFreeSegment() ? rulesForSegment.FirstOrDefault(element => element.Name.LocalName == "ValidationFree")
                       : rulesForSegment.FirstOrDefault(element => element.Name.LocalName == "ValidationShort");
    }

    public ValidationRuleInfo GetRuleInfo(XElement ruleForSegment)
    {
        // The result is never null: a null element or missing attributes just leave those fields
        // null.
        ValidationRuleInfo ruleInfo = new ();
        ruleInfo.CategoryName         = ruleForSegment?.Attribute("Category")?.Value;
        ruleInfo.DifficultyName       = ruleForSegment?.Attribute("Difficulty")?.Value;
        ruleInfo.CustomDifficultyName = ruleForSegment?.Attribute("CustomDifficulty")?.Value;
        ruleInfo.CodeIndex            = ruleForSegment?.Attribute("CodeIndex")?.Value;
        ruleInfo.Name                 = ruleForSegment?.Attribute("Name")?.Value;
        return ruleInfo;
    }


    public XElement GetRulesForOneYear(XDocument validation, ValidationYear validationYear)
    {
        if (validation == null)
        {
            return null;
        }

        XElement root = validation.Root;
        if (root == null)
        {
            return null;
        }

        // Year elements are matched by their Value attribute against the enum name with every
        // "Year" removed, so a member named YearX matches Value="X". Returns null when nothing
        // matches.
        return root.Elements().FirstOrDefault(element => element.Attribute("Value")?.Value == validationYear.ToString().Replace("Year", string.Empty));
    }

    public XDocument GetValidation(Segment segment)
    {
        XDocument validation;
        // Custom reads the stored document by the segment's custom name, and Isu takes the full
        // embedded document. None and any other value take the embedded document with its year
        // sections removed.
        switch (segment.VerificationRule)
        {
            case VerificationRule.Custom:
            {
                validation = GetCustomValidation(segment.CustomValidationName);
                break;
            }
            case VerificationRule.Isu:
            {
                validation = GetIsuValidation();
                break;
            }
            case VerificationRule.None:
            default:
            {
                validation = GetIsuPatternDances();
                break;
            }
        }

        return validation;
    }

    public string GetValidationName(string title, string version)
    {
        return $"{title} v{version}";
    }

    public IList<string> GetValidations(Segment segment)
    {
        XDocument isuValidation = GetValidation(segment);
        XElement rulesForOneYear = GetRulesForOneYear(isuValidation, segment.ValidationYear);
        List<string> validationNames = [];
        
        // Short segments read the year's ValidationShort elements and all others its
        // ValidationFree ones; missing or empty Name attributes are dropped.
        var validationNodes = segment.IsShortSegment()
                                  ? rulesForOneYear?.XPathSelectElements("ValidationShort")
                                  : rulesForOneYear?.XPathSelectElements("ValidationFree");

        // No document or no matching year gives an empty list.
        if (validationNodes == null)
            return [];

        validationNames.AddRange(validationNodes.Select(validationNode => validationNode.Attribute("Name")?.Value).Where(name => !string.IsNullOrEmpty(name)));
        return validationNames;
    }

    public string GetValidationTitle(string xmlContent)
    {
        // Parses the whole document again, so malformed XML throws. The result is null when the
        // root has no Title attribute.
        return GetXmlDocument(xmlContent).Root?.Attribute("Title")?.Value.Trim();
    }

    public string GetValidationVersion(string xmlContent)
    {
        return GetXmlDocument(xmlContent).Root?.Attribute("Version")?.Value.Trim();
    }

    #endregion

    private static List<XElement> GetRulesForSegment(XElement rulesForOneYear, Segment segment, string validationName)
    {
        Category category = segment.ParentCategory;
        // Each "Us" in the category type name is replaced by "Usfs" before it is compared with the
        // Category attribute.
        string categoryType = category.Type.ToString().Replace("Us", "Usfs");

        // if no validation is selected, get the default validation
        if (string.IsNullOrEmpty(validationName))
        {
            // ISU verification forces -1, so only elements without a CodeIndex attribute, or with
            // CodeIndex "None", can pass the index test. Other rules use the category's own index.
            int codeIndexValue = segment.VerificationRule == VerificationRule.Isu ? -1 : category.CodeIndex;
            // A candidate must match Difficulty to the level name and Category to categoryType;
            // custom levels must also match CustomDifficulty to CustomLevelName. It passes the
            // index test when the index is zero or less and it has no CodeIndex, when its
            // CodeIndex is "None", or when it equals codeIndexValue.MapToCodeIndexValue(). A null
            // year element gives an empty list.
            return category.Level == Category.Levels.Custom //only for custom levels the CustomLevelName is checked in validation xml
                       ? rulesForOneYear?.Elements()
                          .Where(element => string.Equals(element.Attribute("Difficulty")?.Value, category.Level.ToString()) &&
                                            string.Equals(element.Attribute("Category")?.Value, categoryType) &&
                                            string.Equals(element.Attribute("CustomDifficulty")?.Value, category.CustomLevelName) &&
                                            (codeIndexValue <= 0 && element.Attribute("CodeIndex")?.Value == null ||
                                             string.Equals(element.Attribute("CodeIndex")?.Value, "None") ||
                                             string.Equals(element.Attribute("CodeIndex")?.Value, codeIndexValue.MapToCodeIndexValue()))).ToList() ?? []
                       : rulesForOneYear?.Elements()
                          .Where(element => string.Equals(element.Attribute("Difficulty")?.Value, category.Level.ToString()) &&
                                            string.Equals(element.Attribute("Category")?.Value, categoryType) &&
                                            (codeIndexValue <= 0 && element.Attribute("CodeIndex")?.Value == null ||
                                             string.Equals(element.Attribute("CodeIndex")?.Value, "None") ||
                                             string.Equals(element.Attribute("CodeIndex")?.Value, codeIndexValue.MapToCodeIndexValue()))).ToList() ?? [];
        }

        // With a validation name set, only the Name attribute is compared and category and level
        // are ignored.
        return rulesForOneYear?.Elements().Where(element => string.Equals(element.Attribute("Name")?.Value, validationName)).ToList() ?? [];
    }

    private static XDocument GetXmlDocument(string xmlContent)
    {
        // Throws XmlException for malformed XML; none of the callers here catch it.
        return XDocument.Parse(xmlContent);
    }
}
