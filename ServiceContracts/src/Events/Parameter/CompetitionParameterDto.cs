/*
 * Holds the optional custom setups and custom validations defined for a competition.
 */
using ServiceContracts.Setup;
using ServiceContracts.Validator;

namespace ServiceContracts.Events.Parameter;

public class CompetitionParameterDto
{
    public IList<SetupDto>? CustomSetups { get; set; }
    public IList<ValidationDto>? CustomValidations { get; set; }
}
