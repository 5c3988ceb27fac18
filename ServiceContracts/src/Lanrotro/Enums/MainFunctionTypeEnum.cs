/*
 * Roles a person can hold, numbered implicitly from None at 0.
 */
namespace ServiceContracts.Lanrotro.Enums
{
    public enum MainFunctionTypeEnum
    {
        None,
        Athlete,
        Judge,
        /// <summary>
        /// Referee is 3 here but 1 in OfficialTypeEnum, so convert between the two by name.
        /// </summary>
        Referee,
        TechnicalSpecialist,
        AssistantTechnicalSpecialist,
        TechnicalController,
        DataOperator,
        ReplayOperator,
        MedicalAdvisor,
        IfRepresentative,
        TechnicalDelegate,
        Coach,
        Choreographer,
        OfficialAssessmentCommission,
    }
}
