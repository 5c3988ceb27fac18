/*
 * Which verification rule set applies: ISU, none, or custom.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Segments
{
    public enum VerificationRuleDto
    {
        [Description("ISU")]
        Isu,

        [Description("None")]
        None,

        [Description("Custom")]
        Custom,
    }
}
