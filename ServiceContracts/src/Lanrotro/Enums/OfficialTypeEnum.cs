/*
 * Official roles with fixed numbers and Description attributes that hold display text, which can
 * be read by reflection on each enum field.
 */
using System.ComponentModel;

namespace ServiceContracts.Lanrotro.Enums
{
    public enum OfficialTypeEnum
    {
        /// <summary>
        /// None is explicitly 0, so an unset value still has a display text.
        /// </summary>
        [Description("None")]
        None = 0,
        [Description("Referee")]
        Referee = 1,
        [Description("Judge")]
        Judge = 2,
        [Description("Technical Controller")]
        TechnicalController = 3,
        [Description("Technical Specialist")]
        TechnicalSpecialist = 4,
        [Description("Assistant Technical Specialist")]
        AssistantTechnicalSpecialist = 5,
        [Description("Data Operator")]
        DataOperator = 6,
        [Description("Replay Operator")]
        ReplayOperator = 7
    }
}
