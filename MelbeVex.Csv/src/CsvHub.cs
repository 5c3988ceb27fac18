/*
 * Builds two semicolon-separated text exports for one competition segment and writes them to its
 * export folder: an officials assessment report listing GOE and program component anomalies per
 * judge and referee, and a bias report of combination total deviation per competitor and judge.
 * The hub method returns at once, while a background task loads the segment in a session and fills
 * several StringBuilders through the static Add/Set helpers and the Create* methods. A
 * continuation then writes the files. The season picks the layout: four sections A–D before
 * 2019/20, two range sections from 2019/20, and an extra component total net deviation section
 * from 2025/26. A dictionary keyed by judge id is shared by the Create* methods to tally
 * anomalies, and AddAnomalyCount prints it at the end, with key 0 as the referee row.
 */
using ServiceContracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MelbeVex.Csv.Extensions;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Calculation.OfficialsAssessmentCommission;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using Microsoft.AspNetCore.SignalR;
using NHibernate;
using ServiceContracts.Csv;

namespace MelbeVex.Csv;

[AuthorizeClients(Clients = "FullAccess")]
public class CsvHub : Hub, ICsvHub
{
    /// <summary>
    /// Supplies the export file names, the root and segment folder, and the WriteFile call that
    /// puts the finished text on disk.
    /// </summary>
    public IExportFolderNameCreator ExportFolderNameCreator { get; set; }

    public ILoggingWrapper LoggingWrapper { get; set; }

    /// <summary>
    /// Creates an OAC calculator for one executed program. Each Create in this class is followed by
    /// a Dispose on the same factory.
    /// </summary>
    public IOacCalcFactory OacCalcFactory { get; set; }

    public IPermissionManagement PermissionManagement { get; set; }

    public IPrintNamesGenerator PrintNamesGenerator { get; set; }

    public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }

    /// <summary>
    /// Opens the NHibernate session the background task reads the segment through.
    /// </summary>
    public ISessionManager SessionManager { get; set; }

    /// <summary>
    /// Returns an empty Response straight away in every case, so the caller learns neither success
    /// nor failure. Without the purchased OAC feature nothing is exported; otherwise the files
    /// appear only after the background task and its continuation finish.
    /// </summary>
    public Response CreateSegmentOacCsv(CreateSegmentOacCsvRequest request)
    {
        if (!PermissionManagement.IsFeaturePurchased(PermissionForFeature.Oac))
        {
            return new Response();
        }

        // These locals are captured by both lambdas: the task fills them, and the continuation
        // reads them after the task has completed.
        var fileName = string.Empty;
        var fileNameBias = string.Empty;
        var exportFolderDirectory = string.Empty;
        var text = new StringBuilder();
        // Each section is collected in its own builder and copied into text afterwards. That way
        // the rows of all competitors stay grouped under a single section title.
        var deviationPointsInGoe = new StringBuilder();
        var rangesOfGoe = new StringBuilder();
        var deviationPointsInProgramComponent = new StringBuilder();
        var rangesOfProgramComponent = new StringBuilder();
        // Anomaly tally per judge id. Both the range passes and the deviation-points passes add to
        // it.
        var anomalyCountPerJudgeAndReferee = new Dictionary<int, int>();
        // The second export (the bias file). It is built in parallel with text and never merged
        // into it.
        var biasCombinationTotalDeviation = new StringBuilder();
        // Filled for every season, but appended to text only from 2025/26.
        var componentTotalNetDeviationPoints = new StringBuilder();
        // Not awaited. The work runs on the thread pool after the hub method has already returned.
        Task.Run(() =>
        {
            using (var sessionHolder = SessionManager.GetSession())
            using (var transaction = sessionHolder.BeginTransaction())
            {
                var segment = sessionHolder.Load<Segment>(request.SegmentIdentifier.Id);
                var competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;
                // Both reports start with the same competition, category and segment lines,
                // followed by a blank row.
                AddCompetitionName(ref text, competitionSetting);
                AddCompetitionName(ref biasCombinationTotalDeviation, competitionSetting);
                AddSegmentName(ref text, segment);
                AddSegmentName(ref biasCombinationTotalDeviation, segment);
                AddEmptyLine(ref text);
                AddEmptyLine(ref biasCombinationTotalDeviation);
                AddHeader(ref text);
                CreateBiasHeader(segment, ref biasCombinationTotalDeviation);

                // These comparisons rely on the order of the Season enum values, so later seasons
                // compare greater.
                var seasonSince1920 = segment.ParentCategory.ParentEvent.CompetitionSetting.Season >= Season.Season1920;
                var seasonSince2526 = segment.ParentCategory.ParentEvent.CompetitionSetting.Season >= Season.Season2526;
                // Section titles must be in the builders before CreateAllData appends rows beneath
                // them.
                if (seasonSince1920)
                {
                    SetSubHeaderSince1920(ref rangesOfGoe, ref rangesOfProgramComponent);
                }
                else
                {
                    SetSubHeaderBefore1920(ref deviationPointsInGoe, ref rangesOfGoe, ref deviationPointsInProgramComponent, ref rangesOfProgramComponent);
                }

                // Must run after the sub headers are set and before the sections are copied into
                // text. Append copies the builder's content at that moment, so rows added later
                // would be lost.
                CreateAllData(
                    segment, 
                    seasonSince1920,
                    ref rangesOfGoe,
                    ref rangesOfProgramComponent,
                    ref deviationPointsInGoe,
                    ref deviationPointsInProgramComponent,
                    ref biasCombinationTotalDeviation,
                    ref componentTotalNetDeviationPoints,
                    ref anomalyCountPerJudgeAndReferee);

                // From 2019/20 only the range sections appear. Earlier seasons interleave
                // deviation points and ranges as A, B, C, D.
                if (seasonSince1920)
                {
                    AddGoeRangesOfGoe(ref text, ref rangesOfGoe);
                    AddProgramComponentRangesOfProgramComponent(ref text, ref rangesOfProgramComponent);
                    if (seasonSince2526)
                    {
                        AddComponentTotalNetDeviationPoints(ref text, ref componentTotalNetDeviationPoints);
                    }
                }
                else
                {
                    AddGoeDeviationPoints(ref text, ref deviationPointsInGoe);
                    AddGoeRangesOfGoe(ref text, ref rangesOfGoe);
                    AddProgramComponentDeviationPoints(ref text, ref deviationPointsInProgramComponent);
                    AddProgramComponentRangesOfProgramComponent(ref text, ref rangesOfProgramComponent);
                }

                AddEmptyLine(ref text);
                // Placed after CreateAllData, because only then does the tally hold the counts
                // from every pass.
                AddAnomalyCount(segment, ref text, ref anomalyCountPerJudgeAndReferee);
                AddFooter(ref text);
                AddTotalDeviationFooter(ref biasCombinationTotalDeviation);
                fileName = ExportFolderNameCreator.GetFileName(segment, ExportType.CSV);
                fileNameBias = ExportFolderNameCreator.GetFileName(segment, ExportType.OacBias);
                var rootDirectory = ExportFolderNameCreator.GetRoot();
                exportFolderDirectory = Path.Combine(rootDirectory, ExportFolderNameCreator.GetExportFolderDirectory(segment, ExportType.OAC, false));
                // The export only reads, so the transaction is rolled back and nothing goes back
                // to the database.
                transaction.Rollback();
            }
        }).ContinueWith(task =>
        {
            // On failure the error is logged and neither file is written, so no half-built report
            // reaches the folder.
            if (task.IsFaulted)
            {
                LoggingWrapper.Error(task.Exception, "Export of OAC data failed");
                return;
            }

            // Both files go into the same OAC export folder, under the CSV and OacBias file names.
            ExportFolderNameCreator.WriteFile(exportFolderDirectory, fileName, text.ToString());
            ExportFolderNameCreator.WriteFile(exportFolderDirectory, fileNameBias, biasCombinationTotalDeviation.ToString());

        });
        return new Response();
    }

    /// <summary>
    /// Writes one row per tallied judge id, in ascending order with the referee last. For keys
    /// {0,1,2,3}, maxJudgeId is 3, so key 0 sorts as 4 and the order is 1, 2, 3, 0. An empty tally
    /// leaves only the header row.
    /// </summary>
    private static void AddAnomalyCount(Segment segment, ref StringBuilder text, ref Dictionary<int, int> anomalyCountPerJudgeAndReferee)
    {
        text.AppendLine("Judge;;# of Anomalies;OAC Recognized Errors;Referee Errors;Recorded Errors");

        var maxJudgeId = anomalyCountPerJudgeAndReferee.Count > 0 ? anomalyCountPerJudgeAndReferee.Max(pair => pair.Key) : 0;
        foreach (var pair in anomalyCountPerJudgeAndReferee.OrderBy(pair => pair.Key == 0 ? maxJudgeId + 1 : pair.Key))
        {
            if (pair.Key > 0)
            {
                // Uses the judge's NOC code, falling back to "S" when the segment has no judge
                // with that id or no code.
                var noc = segment.GetJudge(pair.Key)?.GetNocCode() ?? "S";
                text.AppendLine(noc + ";" + pair.Key + ";" + pair.Value + ";;;;;");
            }
            else
            {
                // Any key that is not positive is printed as the referee row.
                text.AppendLine("Ref;;" + pair.Value + ";;;;;");
            }
        }
    }

    private static void AddCompetitionName(ref StringBuilder text, CompetitionSetting competitionSetting)
    {
        text.AppendLine(competitionSetting.GetName());
        // A null Nation leaves the text after the comma empty.
        text.AppendLine("Location: " + competitionSetting.Place + ", " + competitionSetting.Nation?.NocCode);
    }

    private static void AddComponentTotalNetDeviationPoints(ref StringBuilder text, ref StringBuilder componentTotalNetDeviationPoints)
    {
        text.Append(componentTotalNetDeviationPoints);
        AddEmptyLine(ref text);
    }

    /// <summary>
    /// Seven semicolons give eight empty columns, matching the width of the report rows.
    /// </summary>
    private static void AddEmptyLine(ref StringBuilder text)
    {
        text.AppendLine(";;;;;;;");
    }

    /// <summary>
    /// Appends the footer labels, each followed by empty rows, and ends with the three skater-count
    /// brackets.
    /// </summary>
    private static void AddFooter(ref StringBuilder text)
    {
        AddEmptyLine(ref text);
        text.AppendLine("General Comments - if any");
        AddEmptyLine(ref text);
        AddEmptyLine(ref text);
        text.AppendLine("NUMBER OF ANOMALIES/ERRORS ACCEPTABLE");
        AddEmptyLine(ref text);
        AddEmptyLine(ref text);
        text.AppendLine("NUMBER OF ERRORS FOR POSSIBLE ASSESSMENT");
        AddEmptyLine(ref text);
        AddEmptyLine(ref text);
        text.AppendLine("NUMBER OF SKATERS");
        AddEmptyLine(ref text);
        AddEmptyLine(ref text);
        AddEmptyLine(ref text);
        text.AppendLine("UP TO 10 Skaters/Couples/Teams");
        text.AppendLine("From 11 to 20 Skaters/Couples/Teams");
        text.AppendLine("More than 20 Skaters/Couples/Teams");
    }

    private static void AddGoeDeviationPoints(ref StringBuilder text, ref StringBuilder deviationPointsInGoe)
    {
        text.Append(deviationPointsInGoe);
        AddEmptyLine(ref text);
    }

    private static void AddGoeRangesOfGoe(ref StringBuilder text, ref StringBuilder rangesOfGoe)
    {
        text.Append(rangesOfGoe);
        AddEmptyLine(ref text);
    }

    /// <summary>
    /// Three rows stack to form multi-line column titles, for example "Deviation / or / GOE" in the
    /// third column.
    /// </summary>
    private static void AddHeader(ref StringBuilder text)
    {
        text.AppendLine("Judge;;Deviation;Skater(s)/Couple(s);Anomaly(ies);;OAC Comments;OAC;Referee Decision;Referee Comments;TC Error;TC Comments");
        text.AppendLine(";;or;;Technical;Program;;Error;Review;;Assessment;");
        text.AppendLine(";;GOE;;Elements;Components;;Yes / No;Yes / No;;Yes / No;");
    }

    private static void AddProgramComponentDeviationPoints(ref StringBuilder text, ref StringBuilder deviationPointsInProgramComponent)
    {
        text.Append(deviationPointsInProgramComponent);
        AddEmptyLine(ref text);
    }

    private static void AddProgramComponentRangesOfProgramComponent(ref StringBuilder text, ref StringBuilder rangesOfProgramComponent)
    {
        text.Append(rangesOfProgramComponent);
        AddEmptyLine(ref text);
    }

    private static void AddSegmentName(ref StringBuilder text, Segment segment)
    {
        text.AppendLine(segment.ParentCategory.Name);
        text.AppendLine(segment.Name);
    }

    /// <summary>
    /// Closes the bias file with a blank row and the column titles for the judge and deviation
    /// assessment part.
    /// </summary>
    private static void AddTotalDeviationFooter(ref StringBuilder biasCombinationTotalDeviation)
    {
        AddEmptyLine(ref biasCombinationTotalDeviation);
        biasCombinationTotalDeviation.AppendLine("Judge;;Member Country;Placement;Deviation;OAC Comments;;;Bias Considered Y/N;Technical Committee Comment;;;;No vs Alert vs Bias");
    }

    /// <summary>
    /// Adds countValue to the judge's running total, creating the entry on first sight. A call with
    /// 0 only makes sure the judge appears in the anomaly table, with 0 if nothing else is added.
    /// </summary>
    private static void CountAnomalies(int judgeId, int countValue, ref Dictionary<int, int> anomalyCountPerJudgeAndReferee)
    {
        if (anomalyCountPerJudgeAndReferee.ContainsKey(judgeId))
        {
            anomalyCountPerJudgeAndReferee[judgeId] = anomalyCountPerJudgeAndReferee[judgeId] + countValue;
        }
        else
        {
            anomalyCountPerJudgeAndReferee.Add(judgeId, countValue);
        }
    }

    /// <summary>
    /// Ranks the segment and keeps only active performances. For each one it builds the GOE and
    /// component range rows and one bias row. Before 2019/20 it then fills the two deviation-points
    /// sections as well.
    /// </summary>
    private void CreateAllData
        (Segment segment
        , bool seasonSince1920
        , ref StringBuilder rangesOfGoe
        , ref StringBuilder rangesOfProgramComponent
        , ref StringBuilder deviationPointsInGoe
        , ref StringBuilder deviationPointsInProgramComponent
        , ref StringBuilder biasCombinationTotalDeviation
        , ref StringBuilder componentTotalNetDeviationPoints
        , ref Dictionary<int, int> anomalyCountPerJudgeAndReferee)
    {
        var segmentRankingCalc = SegmentRankingCalcFactory.Create();
        // ToList materializes the ranks before the calculator is handed back to the factory on the
        // next line.
        var segmentRanks = segmentRankingCalc.CalculateRank(segment).Where(x => x.Status == PerformanceStatus.Active).ToList();
        SegmentRankingCalcFactory.Dispose(segmentRankingCalc);

        foreach (var segmentRank in segmentRanks)
        {
            CreateRangesOfGoe(segmentRank.CompetitorResult, ref rangesOfGoe, ref anomalyCountPerJudgeAndReferee);
            CreateRangesOfProgramComponent(segmentRank.CompetitorResult, ref rangesOfProgramComponent, ref componentTotalNetDeviationPoints, ref anomalyCountPerJudgeAndReferee);
            CreateBiosDeviationPoints(segmentRank, segmentRanks, ref biasCombinationTotalDeviation);
        }

        // From 2019/20 the deviation-points sections are not produced, so their builders keep
        // nothing beyond what was set earlier.
        if (seasonSince1920)
        {
            return;
        }

        // Competitors are ordered by total element score, highest first; ties are broken by NOC
        // sort code, then by name.
        foreach (var segmentRank in segmentRanks.OrderByDescending(x => x.TotalElementScore).ThenBy(x => x.Competitor.GetNocSortCode()).ThenBy(x => x.Competitor.GetName()))
        {
            CreateDeviationPointsInGoe(segmentRank.CompetitorResult, ref deviationPointsInGoe, ref anomalyCountPerJudgeAndReferee);
        }

        // Same ordering as above, but keyed on total component score.
        foreach (var segmentRank in segmentRanks.OrderByDescending(x => x.TotalComponentScore).ThenBy(x => x.Competitor.GetNocSortCode()).ThenBy(x => x.Competitor.GetName()))
        {
            CreateDeviationPointsInProgramComponent(segmentRank.CompetitorResult, ref deviationPointsInProgramComponent, ref anomalyCountPerJudgeAndReferee);
        }
    }

    /// <summary>
    /// Writes the bias file title and a column header row with one column per judge of the segment,
    /// showing the judge's NOC and "REF" for the referee.
    /// </summary>
    private static void CreateBiasHeader(Segment segment, ref StringBuilder biasCombinationTotalDeviation)
    {
        biasCombinationTotalDeviation.AppendLine("Officials Assessment: BIAS Deviation Points");
        biasCombinationTotalDeviation.AppendLine(string.Empty);
        biasCombinationTotalDeviation.AppendLine("Combination Total Deviation");
        var eventName = segment.ParentCategory.ParentEvent.Name.ToUpper();
        var categoryName = segment.ParentCategory.Name.ToUpper();
        var segmentName = segment.Name.ToUpper();
        // The name cell plus three empty cells put the first judge in column five. That matches
        // the rows from CreateBiosDeviationPoints, which start ";rank;noc;name".
        biasCombinationTotalDeviation.Append($"{eventName}  {categoryName} {segmentName};;;");
        var inSegments = segment.GetJudges(true);
        // Sort key for the referee (judge id 0): one more than the highest judge id, so the
        // referee column comes last.
        var max = inSegments.Count > 0 ? inSegments.Max(inSegment => inSegment.JudgeId) + 1 : 0;
        foreach (var inSegment in inSegments.OrderBy(inSegment => inSegment.JudgeId == 0 ? max : inSegment.JudgeId))
        {
            var judgeNoc = inSegment.JudgeId == 0 ? "REF" : inSegment.GetNocCode();
            biasCombinationTotalDeviation.Append($";{judgeNoc}");
        }

        biasCombinationTotalDeviation.Append(Environment.NewLine);
    }

    /// <summary>
    /// Adds one bias row for a competitor: rank, NOC, name, then each judge's total segment
    /// comparison deviation points. The calculator is built from this competitor's program but is
    /// given all active ranks for the comparison.
    /// </summary>
    private void CreateBiosDeviationPoints(SegmentRank segmentRank, IList<SegmentRank> segmentRanks, ref StringBuilder biasCombinationTotalDeviation)
    {
        var calc = OacCalcFactory.Create(segmentRank.CompetitorResult.ExecutedProgram);
        var deviationPoints = calc.GetBiasDeviationPointsPerJudgesAndReferee(segmentRanks);
        OacCalcFactory.Dispose(calc);
        // With judge ids 0 to 9, max is 10. The referee sorts after judge 9, the same referee-last
        // order as the header columns.
        var max = deviationPoints.Count > 0 ? deviationPoints.Max(points => points?.JudgeId) + 1 ?? 0 : 0;
        var judgeDeviationPoints = deviationPoints.OrderBy(points => points.JudgeId == 0 ? max : points.JudgeId).ToList();
        biasCombinationTotalDeviation.Append($";{segmentRank.Rank};{segmentRank.Competitor.GetNocCode()};{GetName(segmentRank.CompetitorResult)}");
        foreach (var points in judgeDeviationPoints)
        {
            // When a judge's value is not available, the cell is left empty so later columns stay
            // aligned.
            biasCombinationTotalDeviation.Append(points.NotAvailable ? ";" : ";" + points.TotalSegmentComparisonDeviationPoints.ToCsvScoreWithZero());
        }

        biasCombinationTotalDeviation.Append(Environment.NewLine);
    }

    /// <summary>
    /// Before 2019/20, a judge or referee whose AcceptableScoreRangeTotal flag is set is counted
    /// once and gets a name row, a caption row and a row with the total. Any other judge is tallied
    /// with 0, so it is only listed.
    /// </summary>
    private void CreateDeviationPointsInGoe(CompetitorResult competitorResult, ref StringBuilder deviationPointsInGoe, ref Dictionary<int, int> anomalyCountPerJudgeAndReferee)
    {
        foreach (var points in GetGoeDeviationPoints(competitorResult))
        {
            if (!points.AcceptableScoreRangeTotal)
            {
                CountAnomalies(points.JudgeId, 0, ref anomalyCountPerJudgeAndReferee);
                continue;
            }

            CountAnomalies(points.JudgeId, 1, ref anomalyCountPerJudgeAndReferee);
            deviationPointsInGoe.AppendLine(";;;" + GetName(competitorResult) + ";;;;");
            deviationPointsInGoe.AppendLine(";;;;dev total;;;");
            // A judge row reads "S;<id>;<total>", while the referee row leaves the id column
            // empty.
            if (points.JudgeId > 0)
            {
                deviationPointsInGoe.AppendLine("S;" + points.JudgeId + ";" + points.Total.ToCsvScoreWithZero() + ";;;;;");
            }
            else
            {
                deviationPointsInGoe.AppendLine("Ref;;" + points.Total.ToCsvScoreWithZero() + ";;;;;");
            }
        }
    }

    /// <summary>
    /// Same rule as the GOE version, applied to the program component deviation points. Here the
    /// "dev total" caption sits one column further right, under Program Components.
    /// </summary>
    private void CreateDeviationPointsInProgramComponent(CompetitorResult competitorResult, ref StringBuilder deviationPointsInProgramComponent, ref Dictionary<int, int> anomalyCountPerJudgeAndReferee)
    {
        foreach (var points in GetProgramComponentDeviationPoints(competitorResult))
        {
            if (!points.AcceptableScoreRangeTotal)
            {
                CountAnomalies(points.JudgeId, 0, ref anomalyCountPerJudgeAndReferee);
                continue;
            }

            CountAnomalies(points.JudgeId, 1, ref anomalyCountPerJudgeAndReferee);
            deviationPointsInProgramComponent.AppendLine(";;;" + GetName(competitorResult) + ";;;;");
            deviationPointsInProgramComponent.AppendLine(";;;;;dev total;;");
            if (points.JudgeId > 0)
            {
                deviationPointsInProgramComponent.AppendLine("S;" + points.JudgeId + ";" + points.Total.ToCsvScoreWithZero() + ";;;;;");
            }
            else
            {
                deviationPointsInProgramComponent.AppendLine("Ref;;" + points.Total.ToCsvScoreWithZero() + ";;;;;");
            }
        }
    }

    /// <summary>
    /// For each judge, counts the units flagged in CaseOfEvaluationPerUnit. It adds that count to
    /// the tally and writes one row per flagged unit with that judge's GOE. For flags [false, true,
    /// true], two is added and rows are written for units 1 and 2.
    /// </summary>
    private void CreateRangesOfGoe(CompetitorResult competitorResult, ref StringBuilder rangesOfGoe, ref Dictionary<int, int> anomalyCountPerJudgeAndReferee)
    {
        foreach (var goeDeviationPoints in GetGoeDeviationPoints(competitorResult))
        {
            var countAnomalies = goeDeviationPoints.GetCaseOfEvaluationCount();
            CountAnomalies(goeDeviationPoints.JudgeId, countAnomalies, ref anomalyCountPerJudgeAndReferee);
            // Judges without flagged units are still tallied with 0 but get no name row.
            if (countAnomalies == 0)
            {
                continue;
            }

            rangesOfGoe.AppendLine(";;;" + GetName(competitorResult) + ";;;;");
            // The flag list, Units and GradeOfExecution are read with the same index i, so their
            // positions must correspond.
            for (var i = 0; i < goeDeviationPoints.CaseOfEvaluationPerUnit.Count; i++)
            {
                if (!goeDeviationPoints.CaseOfEvaluationPerUnit[i])
                {
                    continue;
                }

                var unit = competitorResult.ExecutedProgram.Units[i];
                // Casting to int? leaves the GOE cell empty when no judgement exists for this
                // judge id.
                var goe = (int?)competitorResult.ExecutedProgram.Judgements.FirstOrDefault(judgement1 => judgement1.JudgeId == goeDeviationPoints.JudgeId)?.GradeOfExecution[i];
                if (goeDeviationPoints.JudgeId > 0)
                {
                    rangesOfGoe.AppendLine("S;" + goeDeviationPoints.JudgeId + ";" + goe + ";;" + unit.ElementName + ";;;");
                }
                else
                {
                    rangesOfGoe.AppendLine("Ref;;" + goe + ";;" + unit.ElementName + ";;;");
                }
            }
        }
    }

    /// <summary>
    /// For each judge, writes the flagged components with that judge's component score. It also
    /// collects the total net deviation rows described below.
    /// </summary>
    private void CreateRangesOfProgramComponent(CompetitorResult competitorResult, ref StringBuilder rangesOfProgramComponent, ref StringBuilder componentTotalNetDeviationPoints, ref Dictionary<int, int> anomalyCountPerJudgeAndReferee)
    {
        foreach (var componentDeviationPoints in GetProgramComponentDeviationPoints(competitorResult))
        {
            var countAnomalies = componentDeviationPoints.GetCaseOfEvaluationCount();
            CountAnomalies(componentDeviationPoints.JudgeId, countAnomalies, ref anomalyCountPerJudgeAndReferee);
            // May be null; the score cells below then stay empty through the null-conditional
            // calls.
            var judgement = competitorResult.ExecutedProgram.Judgements.FirstOrDefault(judgement1 => judgement1.JudgeId == componentDeviationPoints.JudgeId);
            if (countAnomalies > 0)
            {
                rangesOfProgramComponent.AppendLine(";;;" + GetName(competitorResult) + ";;;;");
                foreach (var pair in componentDeviationPoints.CaseOfEvaluationPerComponent)
                {
                    if (!pair.Value)
                    {
                        continue;
                    }

                    // Caption row with the component's description, followed by the judge's score
                    // for it.
                    rangesOfProgramComponent.AppendLine(";;;;;" + EnumUtils.Description(pair.Key) + ";;");
                    var progComponent = judgement?.SkatingComponents[pair.Key];
                    if (componentDeviationPoints.JudgeId > 0)
                    {
                        rangesOfProgramComponent.AppendLine("S;" + componentDeviationPoints.JudgeId + ";" + progComponent?.ToCsvScoreWithZero() + ";;;;;");
                    }
                    else
                    {
                        rangesOfProgramComponent.AppendLine("Ref;;" + progComponent?.ToCsvScoreWithZero() + ";;;;;");
                    }
                }
            }

            // This collects rows for the component total net deviation section. That section is
            // only printed from the 2025/26 season. The anomaly is counted here from 2019/20;
            // before that the deviation points pass counts it.
            if (componentDeviationPoints.AcceptableScoreRangeTotal)
            {
                if (competitorResult.ParentSegment.ParentCategory.ParentEvent.CompetitionSetting.Season >= Season.Season1920)
                {
                    CountAnomalies(componentDeviationPoints.JudgeId, 1, ref anomalyCountPerJudgeAndReferee);
                }

                componentTotalNetDeviationPoints.AppendLine(";;;" + GetName(competitorResult) + ";;;;");
                var totalDeviationPoints = componentDeviationPoints.Total.ToCsvScoreWithZero();
                if (componentDeviationPoints.JudgeId > 0)
                {
                    componentTotalNetDeviationPoints.AppendLine("S;" + componentDeviationPoints.JudgeId + ";" + totalDeviationPoints + ";;;;;");
                }
                else
                {
                    componentTotalNetDeviationPoints.AppendLine("Ref;;" + totalDeviationPoints + ";;;;;");
                }
            }
        }
    }

    /// <summary>
    /// Returns the calculator's GOE deviation points ordered by judge id with the referee last, so
    /// for ids 0 to 5 the referee sorts as 6. The ordering is deferred and runs when the caller
    /// enumerates, after the calculator is disposed. A new calculator is created each time this is
    /// called, once per pass.
    /// </summary>
    private IEnumerable<GoeDeviationPoints> GetGoeDeviationPoints(CompetitorResult competitorResult)
    {
        var oacCalc = OacCalcFactory.Create(competitorResult.ExecutedProgram);
        var points = oacCalc.GetGoeDeviationPointsPerJudgesAndReferee();
        var maxJudgeId = points.Count > 0 ? points.Max(points => points?.JudgeId) ?? 0 : 0;
        var goeDeviationPoints = points.OrderBy(points => points.JudgeId == 0 ? maxJudgeId + 1 : points.JudgeId);
        OacCalcFactory.Dispose(oacCalc);
        return goeDeviationPoints;
    }

    /// <summary>
    /// A null name becomes an empty cell when concatenated into a row.
    /// </summary>
    private string? GetName(CompetitorResult competitorResult)
    {
        return PrintNamesGenerator.GetNameLongFrom(competitorResult.Entry.Competitor.GetParticipatingCompetitor(competitorResult.ParentSegment, competitorResult.Competitor));
    }

    /// <summary>
    /// Same as GetGoeDeviationPoints, but for program component deviation points, with the same
    /// referee-last ordering.
    /// </summary>
    private IEnumerable<PcsDeviationPoints> GetProgramComponentDeviationPoints(CompetitorResult competitorResult)
    {
        var oacCalc = OacCalcFactory.Create(competitorResult.ExecutedProgram);
        var points = oacCalc.GetComponentDeviationPointsPerJudgesAndReferee();
        var maxJudgeId = points.Count > 0 ? points.Max(points => points?.JudgeId) ?? 0 : 0;
        var deviationPoints = points.OrderBy(points => points.JudgeId == 0 ? maxJudgeId + 1 : points.JudgeId);
        OacCalcFactory.Dispose(oacCalc);
        return deviationPoints;
    }

    /// <summary>
    /// Before 2019/20 the sections are lettered A to D, with each deviation-points section before
    /// its range section.
    /// </summary>
    private static void SetSubHeaderBefore1920(ref StringBuilder deviationPointsInGoe, ref StringBuilder rangesOfGoe, ref StringBuilder deviationPointsInProgramComponent, ref StringBuilder rangesOfProgramComponent)
    {
        deviationPointsInGoe.AppendLine("A. DEVIATION POINTS IN GOE;;;;;;;");
        rangesOfGoe.AppendLine("B. RANGES OF GOE;;;;;;;");
        deviationPointsInProgramComponent.AppendLine("C. DEVIATION POINTS IN PROGRAM COMPONENTS;;;;;;;");
        rangesOfProgramComponent.AppendLine("D. RANGES OF PROGRAM COMPONENTS;;;;;;;");
    }

    /// <summary>
    /// From 2019/20 the range sections take the letters A and B. The component total net deviation
    /// section added from 2025/26 has no title of its own.
    /// </summary>
    private static void SetSubHeaderSince1920(ref StringBuilder rangesOfGoe, ref StringBuilder rangesOfProgramComponent)
    {
        rangesOfGoe.AppendLine("A. RANGES OF GOE;;;;;;;");
        rangesOfProgramComponent.AppendLine("B. RANGES OF PROGRAM COMPONENTS;;;;;;;");
    }
}
