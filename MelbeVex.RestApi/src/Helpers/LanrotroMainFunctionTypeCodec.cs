/*
 * Maps a main function enum value to its short string id, giving an empty string for null, None
 * and any value not listed.
 */
using ServiceContracts.Lanrotro.Enums;

namespace MelbeVex.RestApi.Helpers;

public static class LanrotroMainFunctionTypeCodec
{
    public static string ToMainFunctionId(MainFunctionTypeEnum? mainFunctionType)
    {
        // Null and None give the same result, so callers cannot tell them apart from the output.
        if (mainFunctionType == null || mainFunctionType == MainFunctionTypeEnum.None)
        {
            return string.Empty;
        }

        // The fallback also returns an empty string, so an empty result means no code rather than
        // a failure.
        return mainFunctionType.Value switch
        {
            MainFunctionTypeEnum.Athlete => "AA01",
            MainFunctionTypeEnum.Judge => "JU",
            MainFunctionTypeEnum.Referee => "RE",
            MainFunctionTypeEnum.TechnicalSpecialist => "TCH_SPC",
            MainFunctionTypeEnum.AssistantTechnicalSpecialist => "AST_TSP",
            MainFunctionTypeEnum.TechnicalController => "TCH_CTR",
            MainFunctionTypeEnum.DataOperator => "DOP",
            MainFunctionTypeEnum.ReplayOperator => "ROP",
            MainFunctionTypeEnum.MedicalAdvisor => "MEDIC",
            MainFunctionTypeEnum.IfRepresentative => "IF_REP",
            MainFunctionTypeEnum.TechnicalDelegate => "TCH_DEL",
            MainFunctionTypeEnum.Coach => "COACH",
            MainFunctionTypeEnum.Choreographer => "CHOR",
            MainFunctionTypeEnum.OfficialAssessmentCommission => "OAC",
            _ => string.Empty
        };
    }
}
