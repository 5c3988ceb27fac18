/*
 * Maps each PrintTable report kind to the fixed code string used to identify that report. The
 * switch is a pure lookup with no state, and most codes are a base code plus an underscore suffix
 * shared by related variants.
 */
using System;
using AutoMapper;
using ServiceContracts.Print;

namespace MelbeVex.Infrastructure.DtoConverter
{
    public class ReportMapper : ITypeConverter<PrintTable, string>
    {
        public string Convert(PrintTable source, string destination, ResolutionContext context)
        {
            // Every listed value returns exactly one literal. A new PrintTable member needs its
            // own case here, otherwise converting it throws.
            switch (source)
            {
                case PrintTable.EmptyTable:
                    return "C08";
                case PrintTable.TsOrTs:
                    return "C24";
                case PrintTable.ClassicalGroups:
                    return "C30";
                case PrintTable.StartlistTt:
                    return "C31A";
                // The asterisk in C32E* and several later codes is part of the returned string and
                // is not expanded here.
                case PrintTable.CurrentResults:
                    return "C32E*";
                case PrintTable.ResultsVr:
                    return "C32E2";
                case PrintTable.ResultSummaryReport:
                    return "C35";
                case PrintTable.SingleSkatingTechnicalPanel:
                    return "C38A";
                case PrintTable.SingleSkatingJudgesProtocol:
                    return "C38B";
                case PrintTable.IceDanceFinalProtocol:
                    return "C38C";
                case PrintTable.IceDanceTechnicalPanel:
                    return "C38D";
                case PrintTable.DetailResult:
                    return "C39";
                case PrintTable.ComprehensiveDetailResultsForArtisticSkating:
                    return "C45";
                // EmptyStartingOrder and StartingOrder differ only by the trailing 1, so swapping
                // these two cases would silently return the other report.
                case PrintTable.EmptyStartingOrder:
                    return "C51*1";
                case PrintTable.StartingOrder:
                    return "C51*";
                case PrintTable.ProtocolForOfficials:
                    return "C51H";
                case PrintTable.CompetitionResultDanceSummary:
                    return "C57";
                case PrintTable.TssTcsReportsForSingleSkatingManual:
                    return "C63*";
                // The single and pairs variants share C73A and differ only in the trailing digit.
                case PrintTable.DetailMarksJudgeAndElementsPerformerDetailsForSingleSkating:
                    return "C73A1";
                case PrintTable.DetailMarksJudgeAndElementsPerformerDetailsForPairsSkating:
                    return "C73A2";
                case PrintTable.ElementsPerformerDetailsForIceDancing:
                    return "C73B";
                case PrintTable.DetailMarksForIceDance:
                    return "C73D*";
                case PrintTable.DetailMarksForIndidvidualWithDegreesOfDifficulty:
                    return "C77A";
                case PrintTable.DetailMarksByJudgesForSspa:
                    return "C77B";
                // Group variants append _G to their base code, here and in C77B_ISU_G and C77B_S_G
                // further down.
                case PrintTable.DetailMarksByJudgesForSspaForGroups:
                    return "C77B_G";
                case PrintTable.EventRecords:
                    return "C81";
                case PrintTable.OpsMarkSummaryBySegments:
                    return "C92A";
                case PrintTable.OpsMarkSummaryTotalSum:
                    return "C92B";
                case PrintTable.SummaryOfJudgesTssTcs:
                    return "C93";
                case PrintTable.ScaleOfValues:
                    return "C95";
                case PrintTable.StatisticalInformation:
                    return "C97";
                case PrintTable.Cover:
                    return "US_COVER";
                // Each OA report whose ToBePublished variant exists appends _NO to its code, as in
                // OA_JD_NO, OA_PC_S1_NO and OA_PC_S2_NO; OA_PC_S3 has no such variant.
                case PrintTable.OAJudgesDetails:
                    return "OA_JD";
                case PrintTable.OAJudgesDetailsToBePublished:
                    return "OA_JD_NO";
                case PrintTable.OATechnicalElementsScores:
                    return "OA_TE";
                case PrintTable.OAProtocolOfComponents:
                    return "OA_PC";
                case PrintTable.OAProtocolOfComponentsS1:
                    return "OA_PC_S1";
                case PrintTable.OAProtocolOfComponentsS1ToBePublished:
                    return "OA_PC_S1_NO";
                case PrintTable.OAProtocolOfComponentsS2:
                    return "OA_PC_S2";
                case PrintTable.OAProtocolOfComponentsS2ToBePublished:
                    return "OA_PC_S2_NO";
                case PrintTable.OAProtocolOfComponentsS3:
                    return "OA_PC_S3";
                case PrintTable.OALevelOfElements:
                    return "OA_LO";
                case PrintTable.OAReductionList:
                    return "OA_RE";
                // These variants build on the plain C32E with underscore suffixes, not on the
                // starred C32E* used by CurrentResults.
                case PrintTable.C32ESummaryAndDetailsOfTheResultsIsuAthlete:
                    return "C32E_ISU_A";
                case PrintTable.C32ESummaryAndDetailsOfTheResultsByRoundRobin:
                    return "C32E_RK";
                case PrintTable.C32ESummaryAndDetailsOfTheResultsIsuDateOfBirth:
                    return "C32E_ISU_DOB";
                case PrintTable.C32ESummaryAndDetailsOfTheResultsIsuDateOfBirthAthlete:
                    return "C32E_ISU_DOB_A";
                case PrintTable.C32ESummaryAndDetailsOfTheResultsIsuMEmbershipUnit:
                    return "C32E_ISU_MU";
                case PrintTable.C51HProtocolForOfficialLists:
                    return "C51H_CL";
                case PrintTable.C24IsuStandingsPerCategory:
                    return "C24_ISUPB";
                // The athlete variants here and for C57 end in _A, in the same way as C32E_ISU_A
                // above.
                case PrintTable.C51a2StartingOrderIsuAlphabeticalOrderIsuCodes:
                    return "C51A2_ISU";
                case PrintTable.C51a2StartingOrderIsuAlphabeticalOrderAthlete:
                    return "C51A2_A";
                case PrintTable.C57CompetitionResultDanceSummaryIsuAlphabeticalOrderAthlete:
                    return "C57_A";
                case PrintTable.C51HProtocolForOfficialListsShortOrProgramList:
                    return "C51H_SJ";
                case PrintTable.C51HProtocolForOfficialListsAthleteList:
                    return "C51H_AJ";
                case PrintTable.C51HProtocolForOfficialListsAthleteListLanrotro:
                    return "C51H_AJ_LANROTRO";
                // The ISU-prefixed codes follow; the Extra variants of TSS1, TSS2 and TCS append
                // _S to their base codes.
                case PrintTable.IsuRef:
                    return "ISU_REF";
                case PrintTable.IsuTss1:
                    return "ISU_TSS1";
                case PrintTable.IsuTss2:
                    return "ISU_TSS2";
                case PrintTable.IsuTcs:
                    return "ISU_TCS";
                // Despite its name, this value maps to ISU_JU_ONE, not to a C73A code.
                case PrintTable.JudgeDetailsForOneJudgeC73A:
                    return "ISU_JU_ONE";
                case PrintTable.IsuJugeAll:
                    return "ISU_JU_ALL";
                case PrintTable.IsuTss1Extra:
                    return "ISU_TSS1_S";
                case PrintTable.IsuTss2Extra:
                    return "ISU_TSS2_S";
                case PrintTable.IsuTcsExtra:
                    return "ISU_TCS_S";
                case PrintTable.C77BForIsuSeason:
                    return "C77B_ISU";
                case PrintTable.C77BForIsuSeasonGroups:
                    return "C77B_ISU_G";
                case PrintTable.C77BSeniorSummary:
                    return "C77B_S";
                case PrintTable.C77BSeniorSummaryGroups:
                    return "C77B_S_G";
                case PrintTable.IsuDeprElementsScores:
                    return "ISU_DEPR";
                // This is the suffixed form of C81, the code EventRecords returns.
                case PrintTable.C81OnlyFreeSkating:
                    return "C81_ISU";
                // These two variants differ only in their final letter, D or S.
                case PrintTable.IsuTlesOneElem:
                    return "ISU_LOE_D";
                case PrintTable.IsuTlesOneElemSingles:
                    return "ISU_LOE_S";
                case PrintTable.IsuCalc:
                    return "ISU_CALC";
                // The automated official-list variant returns C99, not a C51H code like the other
                // official lists.
                case PrintTable.C51HProtocolForOfficialListsAutomated:
                    return "C99";
                // The three diploma kinds share the DIP prefix and differ only in the last letter.
                case PrintTable.DiplomaChampions:
                    return "DIPC";
                case PrintTable.DiplomaPlacements:
                    return "DIPS";
                case PrintTable.DiplomaParticipation:
                    return "DIPT";
                // This also catches any integer cast to PrintTable that no case names, and the
                // exception carries that value.
                default:
                    throw new ArgumentOutOfRangeException(nameof(source), source, null);
            }
        }
    }
}
