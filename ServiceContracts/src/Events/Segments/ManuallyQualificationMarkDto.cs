/*
 * Manual qualification mark: Auto, or a forced Not Qualified or Qualified, each with display text.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Segments
{
    public enum ManuallyQualificationMarkDto
    {
        [Description("Auto")]
        Auto,

        [Description("Not Qualified")]
        NotQualified,

        [Description("Qualified")]
        Qualified,
    }
}
