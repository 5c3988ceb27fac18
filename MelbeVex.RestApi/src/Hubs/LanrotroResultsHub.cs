/*
 * Builds JSON result packages for competition segments, exports them as files or uploads them to a
 * remote API, and imports such packages back into the database. The three export paths all call
 * BuildResultPackageAsync. It loads a segment and its competitor results, takes ranks from the
 * optional ranking calculator, and maps each result to an athlete record plus a starting-order
 * record. Sending zips the JSON and posts it in 1 MB multipart chunks that share one file id.
 * Importing matches each athlete to an existing or new CompetitorResult and writes status, rank,
 * units, deductions and judgements in one transaction. Every public method catches exceptions and
 * reports them as Success = false with the message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.RestApi.Helpers;
using Newtonsoft.Json;
using NHibernate.Linq;
using ServiceContracts.Lanrotro;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.RestApi.Hubs
{
    public partial class LanrotroResultsHub : LanrotroBaseHub
    {
        /// <summary>
        /// 1048576 is 1024 × 1024. The upload loop slices the zip by this size, so a 2,500,000-byte
        /// zip goes out as three chunks.
        /// </summary>
        private const int CHUNK_SIZE_BYTES = 1048576; // 1 MB binary
        /// <summary>
        /// Relative path handed to CreateAuthenticatedRequestAsync for every chunk of an upload.
        /// </summary>
        private const string UPLOAD_ENDPOINT = "/api/competition/results/upload";

        public LanrotroResultsHub(IConfigurationHelper configurationHelper)
            : base(configurationHelper)
        {
        }

        /// <summary>
        /// Optional. When null, MapAthleteResult exports no per-element rows, sums deductions
        /// straight from the program and averages program components from the judges. Each Create
        /// is paired with a Dispose through this same factory in a finally block.
        /// </summary>
        public IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; }

        /// <summary>
        /// Optional. When null, ComputeSegmentRanks returns an empty map, so every athlete gets
        /// rank 0 and takes its scores from the executed-program calculator, if that is set.
        /// </summary>
        public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }

        /// <summary>
        /// The results of every segment of the latest imported competition (highest Id with an
        /// external id), grouped by category; segments without results are left out.
        /// </summary>
        public async Task<GenerateCompetitionResultsFileResponse> GenerateCompetitionResultsFile(GenerateCompetitionResultsFileRequest request)
        {
            var response = new GenerateCompetitionResultsFileResponse();
            try
            {
                // Declared outside the using block so the loaded entities stay reachable after the
                // session is disposed.
                CompetitionEvent competition;
                List<Category> categories;
                List<Segment> segments;
                // This session only loads the competition, categories and segments. It is closed
                // before packages are built, because BuildResultPackageAsync opens its own session
                // for each segment.
                using (var session = SessionManager.GetSession())
                {
                    // A non-null external id marks an imported competition. Ordering by Id
                    // descending makes the newest such row win.
                    competition = await session.Query<CompetitionEvent>()
                        .Where(competitionEvent => competitionEvent.ExternalCompetitionId != default(int?))
                        .OrderByDescending(competitionEvent => competitionEvent.Id)
                        .FirstOrDefaultAsync();
                    if (competition == null)
                    {
                        response.Success = false;
                        response.ErrorMessage = "No imported LANROTRO competition found. Please call Get Competition first.";
                        return response;
                    }

                    categories = await session.Query<Category>()
                        .Where(category => category.ParentEvent.Id == competition.Id)
                        .OrderBy(category => category.SortOrder)
                        .ToListAsync();
                    // All segments of the competition are loaded in one query and filtered per
                    // category in memory below, rather than queried once per category.
                    segments = await session.Query<Segment>()
                        .Where(segment => segment.ParentCategory.ParentEvent.Id == competition.Id)
                        .OrderBy(segment => segment.SortOrder)
                        .ToListAsync();
                }

                var results = new LanrotroCompetitionResultsDto();
                foreach (var category in categories)
                {
                    var packages = new List<LanrotroSegmentResultPackageDto>();
                    foreach (var segment in segments.Where(segment => segment.ParentCategory.Id == category.Id))
                    {
                        // Null means the segment is gone or has no competitor results, and such
                        // segments are left out.
                        var package = await BuildResultPackageAsync(segment.Id);
                        if (package != null)
                        {
                            packages.Add(package);
                        }
                    }

                    // A category with no non-empty segment is omitted, so CategoryCount counts
                    // only categories that contribute results. SegmentCount adds up the packages
                    // actually included.
                    if (packages.Count > 0)
                    {
                        results.Categories.Add(LanrotroCategoryResultMapper.MapCategory(category, packages));
                        response.SegmentCount += packages.Count;
                    }
                }

                response.CategoryCount = results.Categories.Count;
                response.AthleteCount = LanrotroCategoryResultMapper.CountAthletes(results);
                response.JsonContent = JsonConvert.SerializeObject(results, Formatting.Indented);
                // The file name combines the external competition id with the current UTC time in
                // yyyyMMdd_HHmmss form.
                response.FileName = $"competition_results_{competition.ExternalCompetitionId}_{DateTime.UtcNow:yyyyMMdd_HHmmss}.json";
                return response;
            }
            catch (Exception exc)
            {
                response.Success = false;
                response.ErrorMessage = exc.Message;
                LoggingWrapper?.Error(exc, "Failed to generate competition results file");
                return response;
            }
        }

        public async Task<GenerateSegmentResultsFileResponse> GenerateSegmentResultsFile(GenerateSegmentResultsFileRequest request)
        {
            var response = new GenerateSegmentResultsFileResponse();
            try
            {
                // A null package covers both a missing segment and a segment without results, so
                // one message serves both cases.
                var package = await BuildResultPackageAsync(request.SegmentId);
                if (package == null)
                {
                    response.Success = false;
                    response.ErrorMessage = $"Segment with ID {request.SegmentId} not found or has no results.";
                    return response;
                }

                response.JsonContent = JsonConvert.SerializeObject(package, Formatting.Indented);
                // ExternalSegmentId falls back to the internal id as text inside
                // BuildResultPackageAsync, so this part of the file name is always filled.
                response.FileName = $"segment_results_{package.ExternalSegmentId}_{DateTime.UtcNow:yyyyMMdd_HHmmss}.json";
                response.AthleteCount = package.Athletes.Count;
                response.Success = true;
                return response;
            }
            catch (Exception exc)
            {
                response.Success = false;
                response.ErrorMessage = exc.Message;
                LoggingWrapper?.Error(exc, $"Failed to generate segment results file for segment ID {request.SegmentId}");
                return response;
            }
        }

        public async Task<ImportSegmentResultsResponse> ImportSegmentResults(ImportSegmentResultsRequest request)
        {
            var response = new ImportSegmentResultsResponse();
            try
            {
                // The null-conditional also handles a null request, which then gets the same
                // empty-content error.
                if (string.IsNullOrWhiteSpace(request?.JsonContent))
                {
                    response.Success = false;
                    response.ErrorMessage = "JSON content is empty.";
                    return response;
                }

                // Malformed JSON throws and ends in the catch block. The JSON literal null
                // deserializes to null and is caught here instead.
                var package = JsonConvert.DeserializeObject<LanrotroSegmentResultPackageDto>(request.JsonContent);
                if (package == null)
                {
                    response.Success = false;
                    response.ErrorMessage = "Failed to deserialize the results JSON.";
                    return response;
                }

                // All athletes of the package are written inside one transaction. Any early return
                // or exception before CommitAsync leaves nothing committed.
                using (var session = SessionManager.GetSession())
                using (var tx = session.BeginTransaction())
                {
                    var segment = await session.Query<Segment>().Where(s => s.Id == request.SegmentId).FirstOrDefaultAsync();
                    if (segment == null)
                    {
                        response.Success = false;
                        response.ErrorMessage = $"Segment with ID {request.SegmentId} not found.";
                        return response;
                    }

                    // Entries are looked up in the segment's own category, so an athlete can only
                    // be matched to a competitor entered in that category.
                    int categoryId = segment.ParentCategory.Id;
                    var categoryEntries = await session.Query<Entry>().Where(e => e.Category.Id == categoryId).ToListAsync();
                    var entryByCompetitorId = new Dictionary<int, Entry>();
                    // Entries without a competitor are skipped. If two entries share a competitor
                    // id, the later one overwrites the earlier in the map.
                    foreach (var entry in categoryEntries)
                    {
                        if (entry.Competitor != null)
                        {
                            entryByCompetitorId[entry.Competitor.Id] = entry;
                        }
                    }

                    var existingResults = await session.Query<CompetitorResult>().Where(cr => cr.ParentSegment.Id == request.SegmentId).ToListAsync();
                    // ToDictionary throws ArgumentException if two stored results share a start
                    // number, and the catch block then reports the whole import as failed. The map
                    // is mutated during the loop so that start-number moves stay consistent.
                    var resultsByStartNumber = existingResults.ToDictionary(cr => cr.StartNumber);

                    // Grouping before ToDictionary keeps duplicates from throwing: if two
                    // starting-order rows carry start number 5, the later one is used.
                    var startingOrderByStartNumber = (package.StartingOrder ?? Enumerable.Empty<LanrotroStartingOrderEntryDto>())
                        .GroupBy(so => so.StartNumber)
                        .ToDictionary(g => g.Key, g => g.Last());

                    int importedCount = 0;
                    foreach (var athlete in package.Athletes ?? Enumerable.Empty<LanrotroAthleteResultDto>())
                    {
                        // The starting-order row stays null when the package has none for this
                        // start number. Matching then relies only on the athlete's own competitor
                        // id.
                        startingOrderByStartNumber.TryGetValue(athlete.StartNumber, out var orderForStartNumber);

                        // Athletes that match neither a stored start number nor a competitor entry
                        // in the category are skipped and not counted.
                        if (!TryGetOrCreateCompetitorResultForImport(segment, athlete, orderForStartNumber, entryByCompetitorId,
                                resultsByStartNumber, out var competitorResult))
                        {
                            continue;
                        }

                        // Status is parsed by enum name. A string that does not parse leaves the
                        // stored status unchanged.
                        if (Enum.TryParse<PerformanceStatus>(athlete.Status, out var status))
                        {
                            competitorResult.Status = status;
                        }

                        // Writes the warm-up group exported by MapStartingOrderEntry back onto the
                        // entry.
                        if (orderForStartNumber != null && competitorResult.Entry != null)
                        {
                            competitorResult.Entry.DrawGroupNumber = orderForStartNumber.WarmupGroupNumber;
                        }

                        // The program must exist before ScoringDone is set and before
                        // WriteImportedProgramGraphToDatabase, which returns early when the
                        // program is null.
                        EnsureExecutedProgramForImport(competitorResult);
                        competitorResult.ExecutedProgram.ScoringDone = athlete.ScoringDone;

                        // The legacy rank row is created once per result and reused on later
                        // imports, so each import overwrites its values.
                        var rankLegacy = competitorResult.CompetitorResultRankLegacy;
                        if (rankLegacy == null)
                        {
                            rankLegacy = new CompetitorResultRankLegacy
                            {
                                CompetitorResult = competitorResult
                            };
                            competitorResult.CompetitorResultRankLegacy = rankLegacy;
                        }

                        rankLegacy.Rank = athlete.Rank;
                        // The imported rank also serves as the sort order. Tied ranks therefore
                        // share a sort position.
                        rankLegacy.SortOrder = athlete.Rank;
                        rankLegacy.TotalScore = athlete.SegmentScore;
                        rankLegacy.ElementScore = athlete.TechnicalElementsScore;
                        rankLegacy.ComponentScore = athlete.ProgramComponentScore;

                        // Writes deductions, unit rows, judgements, averaged components and the
                        // deduction score from the imported athlete record.
                        WriteImportedProgramGraphToDatabase(competitorResult, rankLegacy, athlete);

                        // Saving each result attaches newly created results and their child
                        // objects to the session before the single commit.
                        await session.SaveAsync(competitorResult);
                        importedCount++;
                    }

                    // Committed only after every athlete has been processed. An exception for any
                    // one athlete discards the whole import.
                    await tx.CommitAsync();
                    response.Success = true;
                    response.ImportedCount = importedCount;
                    response.Message = $"Successfully persisted {importedCount} athlete result(s) for segment '{package.SegmentName}'.";
                    return response;
                }
            }
            catch (Exception exc)
            {
                response.Success = false;
                response.ErrorMessage = exc.Message;
                LoggingWrapper?.Error(exc, $"Failed to import segment results for segment ID {request?.SegmentId}");
                return response;
            }
        }

        public async Task<SendSegmentResultsResponse> SendSegmentResults(SendSegmentResultsRequest request)
        {
            var response = new SendSegmentResultsResponse();
            try
            {
                var package = await BuildResultPackageAsync(request.SegmentId);
                if (package == null)
                {
                    response.Success = false;
                    response.ErrorMessage = $"Segment with ID {request.SegmentId} not found or has no results.";
                    return response;
                }

                // The package is serialized and zipped in memory before any network call, so a
                // mapping failure sends nothing.
                var zipBytes = CreateResultsZip(package);
                // Chunks are sent one by one. A failed chunk throws and stops the rest, while
                // chunks already sent stay sent.
                await UploadResultsChunkedAsync(zipBytes);

                response.Success = true;
                response.AthleteCount = package.Athletes.Count;
                response.Message = $"Successfully sent {package.Athletes.Count} athlete result(s) for segment '{package.SegmentName}'.";
                return response;
            }
            catch (Exception exc)
            {
                response.Success = false;
                response.ErrorMessage = exc.Message;
                LoggingWrapper?.Error(exc, $"Failed to send segment results for segment ID {request.SegmentId}");
                return response;
            }
        }

        /// <summary>
        /// Component keys are enum names from ToString. Factored averages win, and unfactored
        /// averages are used only when no factored ones exist. If both are empty, ProgramComponents
        /// ends up empty, and MapAthleteResult checks for that to fall back to judge averages.
        /// </summary>
        private static void ApplyProgramComponentScoresFromExecutedValue(LanrotroAthleteResultDto dto, ExecutedProgramValue execValue)
        {
            dto.ProgramComponents.Clear();

            var factored = execValue.ComponentAverageFactoredValues;
            if (factored is { Count: > 0 })
            {
                foreach (var pair in execValue.ComponentAverageFactoredValues)
                {
                    dto.ProgramComponents[pair.Key.ToString()] = pair.Value;
                }
            }
            else
            {
                var avg = execValue.ComponentAverageValues;
                if (avg is { Count: > 0 })
                {
                    foreach (var pair in execValue.ComponentAverageValues)
                    {
                        dto.ProgramComponents[pair.Key.ToString()] = pair.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Averages each skating component over the judgements that scored it. For example, two
        /// judges giving 7.25 and 7.75 yield 7.5. Components absent from every judgement get no
        /// key, and existing keys for other components are left as they are.
        /// </summary>
        private static void ApplyProgramComponentScoresFromJudges(LanrotroAthleteResultDto dto, ExecutedProgram program)
        {
            var totals = new Dictionary<string, decimal>();
            var counts = new Dictionary<string, int>();

            foreach (var judgement in program.Judgements)
            {
                foreach (var pair in judgement.SkatingComponents)
                {
                    var key = pair.Key.ToString();
                    // TryAdd succeeds only the first time a component is seen, which is where its
                    // count is initialised. Every key present therefore has a count of at least 1
                    // by the time of the division.
                    if (totals.TryAdd(key, decimal.Zero))
                    {
                        counts[key] = 0;
                    }

                    totals[key] += pair.Value;
                    counts[key]++;
                }
            }

            foreach (var key in totals.Keys)
            {
                dto.ProgramComponents[key] = counts[key] > 0
                    ? totals[key] / counts[key]
                    : decimal.Zero;
            }
        }

        /// <summary>
        /// Returns null when the segment does not exist or has no competitor results. All three
        /// export paths treat null as "not found or no results". The session stays open for the
        /// whole mapping, since the ranking calculator and mappers walk the segment's related
        /// objects.
        /// </summary>
        private async Task<LanrotroSegmentResultPackageDto> BuildResultPackageAsync(int segmentId)
        {
            using (var session = SessionManager.GetSession())
            {
                var segment = await session.Query<Segment>()
                    .Where(s => s.Id == segmentId)
                    .FirstOrDefaultAsync();
                if (segment == null)
                {
                    return null;
                }

                var results = await session.Query<CompetitorResult>()
                    .Where(cr => cr.ParentSegment.Id == segmentId)
                    .ToListAsync();

                if (!results.Any())
                {
                    return null;
                }

                // Ranks are keyed by CompetitorResult id for the per-result lookup below.
                var segmentRanks = ComputeSegmentRanks(segment);
                var officials = MapOfficials(segment);

                var package = new LanrotroSegmentResultPackageDto
                {
                    SegmentName = segment.Name ?? string.Empty,
                    ExternalSegmentId = segment.ExternalSegmentId ?? segmentId.ToString(),
                    InternalSegmentId = segmentId,
                    ShortName = segment.ShortName,
                    SortOrder = segment.SortOrder,
                    ExternalCategoryId = segment.ParentCategory?.ExternalCategoryId ?? 0,
                    GeneratedAt = DateTime.UtcNow.ToString("o"),
                    NumberOfJudges = segment.GetNumberOfJudges(false),
                    Officials = officials
                };

                // Ordering by start number keeps Athletes and StartingOrder aligned index by
                // index.
                foreach (var result in results.OrderBy(cr => cr.StartNumber))
                {
                    // segmentRank stays null for a result the calculator did not rank.
                    // MapAthleteResult then takes its scores from the executed-program calculator
                    // instead.
                    segmentRanks.TryGetValue(result.Id, out var segmentRank);
                    package.Athletes.Add(MapAthleteResult(result, segmentRank));
                    package.StartingOrder.Add(MapStartingOrderEntry(result));
                }

                return package;
            }
        }

        private Dictionary<int, SegmentRank> ComputeSegmentRanks(Segment segment)
        {
            // With no ranking factory, the empty map makes every lookup in BuildResultPackageAsync
            // miss.
            if (SegmentRankingCalcFactory == null)
            {
                return new Dictionary<int, SegmentRank>();
            }

            var rankingCalc = SegmentRankingCalcFactory.Create();
            try
            {
                // Ranks without a CompetitorResult are dropped. Two ranks pointing at the same
                // result id would make ToDictionary throw.
                return rankingCalc.CalculateRank(segment)
                    .Where(sr => sr.CompetitorResult != null)
                    .ToDictionary(sr => sr.CompetitorResult.Id);
            }
            finally
            {
                // Runs even when CalculateRank throws, so the calculator goes back to its factory
                // in every case.
                SegmentRankingCalcFactory.Dispose(rankingCalc);
            }
        }

        private static byte[] CreateResultsZip(LanrotroSegmentResultPackageDto package)
        {
            var jsonContent = JsonConvert.SerializeObject(package, Formatting.Indented);
            // The file name inside the zip matches the one used by GenerateSegmentResultsFile.
            var fileName = $"segment_results_{package.ExternalSegmentId}_{DateTime.UtcNow:yyyyMMdd_HHmmss}.json";

            using (var memoryStream = new MemoryStream())
            {
                // leaveOpen is true so the MemoryStream stays usable after the archive is
                // disposed. Disposing the archive first is what writes the zip directory, so
                // ToArray must come after this block.
                using (var archive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
                {
                    var entry = archive.CreateEntry(fileName);
                    using (var entryStream = entry.Open())
                    using (var writer = new StreamWriter(entryStream, Encoding.UTF8))
                    {
                        writer.Write(jsonContent);
                    }
                }

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Keeps an existing program, so re-imports update it in place. A new one is linked back to
        /// its result.
        /// </summary>
        private static void EnsureExecutedProgramForImport(CompetitorResult competitorResult)
        {
            if (competitorResult.ExecutedProgram != null)
            {
                return;
            }

            competitorResult.ExecutedProgram = new ExecutedProgram
            {
                Result = competitorResult
            };
        }

        /// <summary>
        /// Only ever adds units and never removes surplus ones, so a re-import with fewer elements
        /// keeps the extra stored units. An element index counts only if it lies below the element
        /// count. For example, three elements with indexes 0, 1 and 7 give a highest valid index of
        /// 1, so at least two units.
        /// </summary>
        private static void EnsureUnitRowsFromImportedElements(ExecutedProgram program, LanrotroAthleteResultDto athlete)
        {
            program.Units ??= new List<Unit>();

            var elements = athlete.ExecutedElements;
            if (elements == null)
            {
                return;
            }

            var maxIndex = -1;
            foreach (var el in elements)
            {
                if (el.ElementIndex > maxIndex && el.ElementIndex < elements.Count)
                {
                    maxIndex = el.ElementIndex;
                }
            }

            if (maxIndex < 0)
            {
                return;
            }

            var targetCount = maxIndex + 1;
            while (program.Units.Count < targetCount)
            {
                program.Units.Add(new Unit());
            }
        }

        /// <summary>
        /// A missing time stays null in the JSON. ToUniversalTime treats a value of unspecified
        /// kind as local time before converting it.
        /// </summary>
        private static string FormatUtcOptional(DateTime? value)
        {
            if (!value.HasValue)
            {
                return null;
            }

            return value.Value.ToUniversalTime().ToString("o");
        }

        /// <summary>
        /// A match on ElementIndex comes first. Otherwise the element at that position in the list
        /// is used. For example, elements indexed 5 and 6 give the first element for unit 0,
        /// because no index equals 0.
        /// </summary>
        private static LanrotroElementResultDto GetImportedElementForUnitIndex(LanrotroAthleteResultDto athlete, int unitIndex)
        {
            foreach (var el in athlete.ExecutedElements ?? Enumerable.Empty<LanrotroElementResultDto>())
            {
                if (el.ElementIndex == unitIndex)
                {
                    return el;
                }
            }

            return athlete.ExecutedElements != null &&
                   unitIndex >= 0 && unitIndex < athlete.ExecutedElements.Count
                ? athlete.ExecutedElements[unitIndex]
                : null;
        }

        /// <summary>
        /// True when at least one element carries a non-empty per-judge GOE list. This selects the
        /// element-based judgement import when no judge scores are present.
        /// </summary>
        private static bool HasElementJudgeGoes(LanrotroAthleteResultDto athlete)
        {
            var list = athlete.ExecutedElements;
            return list != null && list.Any(el => el.JudgeGoes is { Count: > 0 });
        }

        /// <summary>
        /// For a single with a person, ExternalId is the person's external id, or the internal
        /// person id when the external one is 0. Any other competitor uses GetExternalId and gets
        /// no person id.
        /// </summary>
        private static void MapAthleteIdentity(Competitor competitor, LanrotroAthleteResultDto dto)
        {
            if (competitor == null)
            {
                return;
            }

            dto.FederationId = competitor.GetFederationId() ?? string.Empty;

            if (competitor is Single single && single.Person != null)
            {
                var person = single.Person;
                dto.PersonExternalId = person.ExternalPersonId;
                dto.ExternalId = person.ExternalPersonId != 0 ? person.ExternalPersonId : person.Id;
            }
            else
            {
                dto.PersonExternalId = null;
                dto.ExternalId = competitor.GetExternalId();
            }
        }

        /// <summary>
        /// Adds members only for couples, in the order Lady then Man. A partner who is null is
        /// skipped.
        /// </summary>
        private static void MapAthleteMembers(Competitor competitor, LanrotroAthleteResultDto dto)
        {
            if (competitor is not Couple couple)
            {
                return;
            }

            if (couple.Lady != null)
            {
                dto.Members.Add(new LanrotroAthleteMemberDto
                {
                    ExternalId = couple.Lady.ExternalPersonId,
                    FederationId = couple.Lady.FederationId ?? string.Empty,
                    Name = $"{couple.Lady.LastName?.ToUpper()} {couple.Lady.FirstName}".Trim(),
                    Noc = couple.Lady.Nation?.NocCode ?? string.Empty
                });
            }

            if (couple.Man != null)
            {
                dto.Members.Add(new LanrotroAthleteMemberDto
                {
                    ExternalId = couple.Man.ExternalPersonId,
                    FederationId = couple.Man.FederationId ?? string.Empty,
                    Name = $"{couple.Man.LastName?.ToUpper()} {couple.Man.FirstName}".Trim(),
                    Noc = couple.Man.Nation?.NocCode ?? string.Empty
                });
            }
        }

        /// <summary>
        /// Scores start from the segment rank and are replaced by calculator values only when the
        /// result has no rank. Per-element rows exist only when the executed-program calculator is
        /// available. Program components come from the calculator when it yields any, and otherwise
        /// from judge averages.
        /// </summary>
        private LanrotroAthleteResultDto MapAthleteResult(CompetitorResult result, SegmentRank segmentRank)
        {
            // The entry's competitor takes precedence over the competitor set directly on the
            // result.
            var competitor = result.Entry?.Competitor ?? result.Competitor;

            var dto = new LanrotroAthleteResultDto
            {
                CompetitorId = competitor?.Id,
                Name = competitor?.GetName() ?? string.Empty,
                Noc = competitor?.GetNocCode() ?? string.Empty,
                StartNumber = result.StartNumber,
                Status = result.Status.ToString(),
                Rank = segmentRank?.Rank ?? 0,
                SegmentScore = segmentRank?.TotalScore ?? decimal.Zero,
                TechnicalElementsScore = segmentRank?.TotalElementScore ?? decimal.Zero,
                ProgramComponentScore = segmentRank?.TotalComponentScore ?? decimal.Zero,
                TotalDeduction = segmentRank?.TotalDeductions ?? decimal.Zero
            };

            MapAthleteIdentity(competitor, dto);
            MapAthleteMembers(competitor, dto);

            var program = result.ExecutedProgram;
            if (program == null)
            {
                // Without an executed program, the athlete is exported with identity, status and
                // rank-based scores only.
                return dto;
            }

            dto.ScoringDone = program.ScoringDone;
            dto.ExecutedProgram = MapExecutedProgramSnapshot(program);

            foreach (var kvp in program.Deductions)
            {
                dto.Deductions.Add(new LanrotroResultSegmentDeductionDto
                {
                    DeductionType = kvp.Key.ToString(),
                    Amount = kvp.Value
                });
            }

            ExecutedProgramValue executedValue = null;
            if (ExecutedProgramCalcFactory != null)
            {
                var calc = ExecutedProgramCalcFactory.Create(program);
                try
                {
                    executedValue = calc.GetExecutedProgramValue();

                    if (segmentRank == null)
                    {
                        dto.SegmentScore = executedValue.TotalScore;
                        dto.TechnicalElementsScore = executedValue.TotalElementScoreTrimmed;
                        dto.ProgramComponentScore = executedValue.TotalProgramComponentScoreTrimmed;
                        dto.TotalDeduction = executedValue.TotalDeduction;
                    }

                    // GOE columns are taken per unit, ordered by judge id, and index-aligned with
                    // Units. A missing column gives an empty GOE list.
                    var orderedGoeColumns = program.GetGradeOfExecutionsOrderedByJudgeIdForUnits();
                    var totalUnits = program.Units.Count;
                    for (int i = 0; i < totalUnits; i++)
                    {
                        var unit = program.Units[i];
                        // The calculator may return fewer unit values than there are units.
                        // Missing ones export as zero scores rather than throwing.
                        var unitVal = i < executedValue.Units.Count ? executedValue.Units[i] : null;
                        var goeColumn = i < orderedGoeColumns.Count ? orderedGoeColumns[i] : null;

                        dto.ExecutedElements.Add(new LanrotroElementResultDto
                        {
                            ElementIndex = i,
                            ElementName = unit.ElementName,
                            BaseValue = unitVal?.UnitBaseValue ?? decimal.Zero,
                            BaseValueWithBonus = unitVal?.UnitBaseValueWithBonus ?? decimal.Zero,
                            IsSecondHalf = unit.IsSecondHalf,
                            FallIn = unit.FallIn,
                            TrimmedMeanGoe = unitVal?.UnitAverageGoeValue ?? decimal.Zero,
                            ElementScore = unitVal?.UnitTotalScore ?? decimal.Zero,
                            JudgeGoes = goeColumn?.Goes?.Select(g => g.HasValue ? (int?)g.Value : null).ToList()
                                        ?? new List<int?>()
                        });
                    }
                }
                finally
                {
                    ExecutedProgramCalcFactory.Dispose(calc);
                }
            }
            else
            {
                // Without a calculator, the deduction total is the plain sum of the program's
                // deductions, replacing any rank-based value set above.
                dto.TotalDeduction = program.Deductions.Values.Sum();
            }

            // Judge scores are ordered by JudgeId. On import,
            // WriteImportedJudgementsFromJudgeScores matches them back to judgements by that same
            // index.
            foreach (var judgement in program.Judgements.OrderBy(j => j.JudgeId))
            {
                var judgeDto = new LanrotroJudgeScoreDto
                {
                    JudgeIndex = judgement.JudgeId
                };
                judgeDto.GradeOfExecutions.AddRange(
                    judgement.GradeOfExecution.Select(goe => goe.HasValue ? (int?)goe.Value : null));

                foreach (var pair in judgement.SkatingComponents)
                {
                    var key = pair.Key.ToString();
                    judgeDto.SkatingComponents[key] = pair.Value;
                }

                dto.JudgeScores.Add(judgeDto);
            }

            if (executedValue != null)
            {
                ApplyProgramComponentScoresFromExecutedValue(dto, executedValue);
                // Calculator component values win. Judge averages are used only when the
                // calculator produced none.
                if (dto.ProgramComponents.Count == 0)
                {
                    ApplyProgramComponentScoresFromJudges(dto, program);
                }
            }
            else
            {
                ApplyProgramComponentScoresFromJudges(dto, program);
            }

            return dto;
        }

        private static LanrotroExecutedProgramDto MapExecutedProgramSnapshot(ExecutedProgram program)
        {
            return new LanrotroExecutedProgramDto
            {
                Id = program.Result.Id,
                Bonus = program.Bonus,
                DurationTotalSeconds = program.Duration.TotalSeconds,
                WarmupTotalSeconds = program.WarmupTime.TotalSeconds,
                ScoringDone = program.ScoringDone,
                SkaterOnIceUtc = FormatUtcOptional(program.SkaterOnIce),
                SkaterFinishedUtc = FormatUtcOptional(program.SkaterFinished),
                StartRecordingUtc = FormatUtcOptional(program.StartRecording),
                StartTimeUtc = FormatUtcOptional(program.StartTime)
            };
        }

        /// <summary>
        /// Officials are sorted by judge index. Names read "Last, First", and Trim removes leading
        /// or trailing commas and spaces, so a last name of "" and a first name of "A" give "A". A
        /// missing first name gives just the last name.
        /// </summary>
        private static List<LanrotroSegmentOfficialDto> MapOfficials(Segment segment)
        {
            return segment.GetJudges(true)
                .Select(o =>
                {
                    var lastName = o.Person?.LastName ?? string.Empty;
                    var firstName = o.Person?.FirstName ?? string.Empty;
                    var name = string.IsNullOrEmpty(firstName)
                        ? lastName
                        : (lastName + ", " + firstName).Trim(' ', ',');

                    return new LanrotroSegmentOfficialDto
                    {
                        JudgeIndex = o.JudgeId,
                        Name = name,
                        Function = o.Function.ToString(),
                        Noc = o.GetNocCode() ?? string.Empty
                    };
                })
                .OrderBy(o => o.JudgeIndex)
                .ToList();
        }

        /// <summary>
        /// A result without an entry gets warm-up group 0. ImportSegmentResults writes this value
        /// back to the entry's DrawGroupNumber.
        /// </summary>
        private static LanrotroStartingOrderEntryDto MapStartingOrderEntry(CompetitorResult result)
        {
            var competitor = result.Entry?.Competitor ?? result.Competitor;
            return new LanrotroStartingOrderEntryDto
            {
                StartNumber = result.StartNumber,
                CompetitorId = competitor?.Id,
                Name = competitor?.GetName() ?? string.Empty,
                Noc = competitor?.GetNocCode() ?? string.Empty,
                WarmupGroupNumber = result.Entry?.DrawGroupNumber ?? 0,
                Status = result.Status.ToString()
            };
        }

        /// <summary>
        /// The program's own deductions win. The athlete's TotalDeduction is used only when they
        /// sum to zero. For example, program deductions that sum to 2 give 2, while an empty
        /// deduction map takes the imported total.
        /// </summary>
        private static void SyncRankLegacyDeductionScoreFromImportedProgram(CompetitorResultRankLegacy rankLegacy, LanrotroAthleteResultDto athlete, ExecutedProgram program)
        {
            if (rankLegacy == null)
            {
                return;
            }

            decimal deductionTotal = program.Deductions?.Values.Sum() ?? decimal.Zero;
            rankLegacy.DeductionScore = deductionTotal != decimal.Zero
                ? deductionTotal
                : athlete.TotalDeduction;
        }

        /// <summary>
        /// Maps a raw integer to the enum only when a member with that value exists. Any other
        /// value becomes null rather than an undefined enum value.
        /// </summary>
        private static GradeOfExecution? ToGradeOfExecutionNullable(int? raw)
        {
            if (!raw.HasValue)
            {
                return null;
            }

            var v = raw.Value;
            if (!Enum.IsDefined(typeof(GradeOfExecution), v))
            {
                return null;
            }

            return (GradeOfExecution)v;
        }

        /// <summary>
        /// Returns true with a result that is now registered under the athlete's start number. It
        /// returns false when no competitor id is known or no entry for it exists in the category.
        /// The shared map is updated so that later athletes see moves and new results.
        /// </summary>
        private static bool TryGetOrCreateCompetitorResultForImport(Segment segment, LanrotroAthleteResultDto athlete,
            LanrotroStartingOrderEntryDto orderForStartNumber, IReadOnlyDictionary<int, Entry> entryByCompetitorId, Dictionary<int, CompetitorResult> resultsByStartNumber,
            out CompetitorResult competitorResult)
        {
            if (resultsByStartNumber.TryGetValue(athlete.StartNumber, out competitorResult))
            {
                return true;
            }

            // The athlete's own competitor id wins. The starting-order row is consulted only when
            // that id is missing.
            int? competitorId = athlete.CompetitorId;
            if (!competitorId.HasValue && orderForStartNumber != null)
            {
                competitorId = orderForStartNumber.CompetitorId;
            }

            if (!competitorId.HasValue)
            {
                return false;
            }

            if (!entryByCompetitorId.TryGetValue(competitorId.Value, out var entry))
            {
                return false;
            }

            // Reuses the entry's existing result for this segment, even if it is stored under a
            // different start number.
            competitorResult = entry.GetCompetitorResult(segment, entry.Competitor);
            if (competitorResult == null)
            {
                competitorResult = new CompetitorResult(entry, segment)
                {
                    Competitor = entry.Competitor,
                    StartNumber = athlete.StartNumber
                };
                // Adding the new result to the entry's Results keeps the entry's collection
                // consistent within this session.
                entry.Results.Add(competitorResult);
            }
            else if (competitorResult.StartNumber != athlete.StartNumber)
            {
                var previousStartNumber = competitorResult.StartNumber;
                // The old key is removed only if it still points to this same object, so another
                // result that now holds that start number is not dropped.
                if (resultsByStartNumber.TryGetValue(previousStartNumber, out var dictCr) && ReferenceEquals(dictCr, competitorResult))
                {
                    resultsByStartNumber.Remove(previousStartNumber);
                }

                competitorResult.StartNumber = athlete.StartNumber;
            }

            // Registering under the new number lets a later athlete with the same start number
            // reuse this result instead of creating another one.
            resultsByStartNumber[athlete.StartNumber] = competitorResult;
            return true;
        }

        private async Task UploadResultsChunkedAsync(byte[] zipBytes)
        {
            var fileId = Guid.NewGuid().ToString();
            // Ceiling division: 2,500,000 bytes gives three chunks, of 1048576, 1048576 and 402848
            // bytes. All chunks share fileId, so the receiver can reassemble them by ChunkIndex
            // and TotalChunks.
            var totalChunks = (int)Math.Ceiling(zipBytes.Length / (double)CHUNK_SIZE_BYTES);

            for (int chunkIndex = 0; chunkIndex < totalChunks; chunkIndex++)
            {
                var offset = chunkIndex * CHUNK_SIZE_BYTES;
                var length = Math.Min(CHUNK_SIZE_BYTES, zipBytes.Length - offset);

                var chunkData = new byte[length];
                Array.Copy(zipBytes, offset, chunkData, 0, length);

                // Each chunk needs a new request, because an HttpRequestMessage cannot be sent
                // twice.
                var request = await CreateAuthenticatedRequestAsync(HttpMethod.Post, UPLOAD_ENDPOINT);
                request.Headers.Add("X-Client-Version", LANROTRO_API_CLIENT_VERSION);

                var multipartContent = new MultipartFormDataContent();

                var binaryContent = new ByteArrayContent(chunkData);
                binaryContent.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                multipartContent.Add(binaryContent, "Chunk", $"chunk_{chunkIndex}");
                multipartContent.Add(new StringContent(chunkIndex.ToString()), "ChunkIndex");
                multipartContent.Add(new StringContent(totalChunks.ToString()), "TotalChunks");
                multipartContent.Add(new StringContent(fileId), "FileId");

                request.Content = multipartContent;

                var response = await HttpClient.SendAsync(request);
                // A non-success status throws HttpRequestException. That stops the loop, and
                // SendSegmentResults reports the failure.
                response.EnsureSuccessStatusCode();
            }
        }

        /// <summary>
        /// Averages each parseable component over the judges that scored it. Keys that are not
        /// SkatingComponent names are skipped. If no key parses, the stored components are left
        /// untouched; otherwise they are fully replaced.
        /// </summary>
        private static void WriteAggregatedSkatingComponentsToRankLegacy(CompetitorResultRankLegacy rankLegacy, IReadOnlyList<LanrotroJudgeScoreDto> judgeScores)
        {
            var totals = new Dictionary<SkatingComponent, decimal>();
            var counts = new Dictionary<SkatingComponent, int>();

            foreach (var judge in judgeScores)
            {
                var components = judge.SkatingComponents;
                foreach (var pair in components ?? Enumerable.Empty<KeyValuePair<string, decimal>>())
                {
                    if (!Enum.TryParse<SkatingComponent>(pair.Key, out var comp))
                    {
                        continue;
                    }

                    if (totals.TryAdd(comp, decimal.Zero))
                    {
                        counts[comp] = 0;
                    }

                    totals[comp] += pair.Value;
                    counts[comp]++;
                }
            }

            if (totals.Count == 0)
            {
                return;
            }

            rankLegacy.SkatingComponents.Clear();
            foreach (var comp in totals.Keys)
            {
                rankLegacy.SkatingComponents[comp] = totals[comp] / counts[comp];
            }
        }

        /// <summary>
        /// Writes penalties from the segment package so each import replaces the program's deduction list
        /// (CompetitorResult rows are reused across imports for the same competitor).
        /// Also writes aggregate FallIn penalty value as a fallback.
        /// </summary>
        private static void WriteImportedDeductionsFromDto(ExecutedProgram program, LanrotroAthleteResultDto athlete)
        {
            program.Deductions ??= new Dictionary<DeductionType, decimal>();
            program.Deductions.Clear();

            if (athlete.Deductions != null)
            {
                foreach (var dedDto in athlete.Deductions)
                {
                    if (string.IsNullOrWhiteSpace(dedDto.DeductionType))
                    {
                        continue;
                    }

                    // Type names match case-insensitively. If two deductions share a type, the
                    // later amount wins.
                    if (Enum.TryParse<DeductionType>(dedDto.DeductionType, ignoreCase: true, out var dedType))
                    {
                        program.Deductions[dedType] = dedDto.Amount;
                    }
                }
            }

            // Only positive fall counts are summed. For example, elements with FallIn 1 and 2 give
            // 3.
            var totalFallIn = 0;
            foreach (var u in athlete.ExecutedElements ?? Enumerable.Empty<LanrotroElementResultDto>())
            {
                if (u.FallIn > 0)
                {
                    totalFallIn += u.FallIn;
                }
            }

            if (totalFallIn <= 0)
            {
                return;
            }

            // The fall count becomes a Falls deduction of 1.0 per fall, and only when the package
            // gave no non-zero Falls amount.
            if (!program.Deductions.TryGetValue(DeductionType.Falls, out var fallInVal) || fallInVal == decimal.Zero)
            {
                program.Deductions[DeductionType.Falls] = totalFallIn * 1.0m;
            }
        }

        /// <summary>
        /// Used only when the package has no judge scores. The number of judges is the length of
        /// the longest per-element GOE list, and judge ids are 0-based positions in those lists.
        /// Each judge's GOE list gets exactly one slot per unit, null where an element has no
        /// value. Stored skating components are left as they are.
        /// </summary>
        private static void WriteImportedJudgementsFromElementGoes(CompetitorResult competitorResult, ExecutedProgram program, LanrotroAthleteResultDto athlete)
        {
            int unitCount = program.Units?.Count ?? 0;
            if (unitCount == 0)
            {
                return;
            }

            int maxJudgeGoes = 0;
            for (int ui = 0; ui < unitCount; ui++)
            {
                var impEl = GetImportedElementForUnitIndex(athlete, ui);
                if (impEl?.JudgeGoes != null && impEl.JudgeGoes.Count > maxJudgeGoes)
                {
                    maxJudgeGoes = impEl.JudgeGoes.Count;
                }
            }

            if (maxJudgeGoes == 0)
            {
                return;
            }

            for (int judgeIdx = 0; judgeIdx < maxJudgeGoes; judgeIdx++)
            {
                // Existing judgements are matched by id and overwritten. New ones are linked to
                // the result and added to the program.
                var judgement = program.Judgements.FirstOrDefault(j => j.JudgeId == judgeIdx);
                if (judgement == null)
                {
                    judgement = new Judgement
                    {
                        ParentResult = competitorResult,
                        JudgeId = judgeIdx
                    };
                    program.Judgements.Add(judgement);
                }

                var goeOnes = new List<GradeOfExecution?>(unitCount);
                for (int unitIdx = 0; unitIdx < unitCount; unitIdx++)
                {
                    var importedEl = GetImportedElementForUnitIndex(athlete, unitIdx);
                    int? jg = importedEl?.JudgeGoes != null && judgeIdx < importedEl.JudgeGoes.Count
                        ? importedEl.JudgeGoes[judgeIdx]
                        : null;
                    goeOnes.Add(ToGradeOfExecutionNullable(jg));
                }

                judgement.GradeOfExecution = goeOnes;
            }
        }

        /// <summary>
        /// Judgements are matched by JudgeIndex. Those not in the package keep their stored data.
        /// GOE lists are padded with null or cut down to the unit count. Skating components are
        /// replaced only when the judge record carries a component map, and unknown component names
        /// are dropped.
        /// </summary>
        private static void WriteImportedJudgementsFromJudgeScores(CompetitorResult competitorResult, ExecutedProgram program, IReadOnlyList<LanrotroJudgeScoreDto> judgeScores)
        {
            int unitCount = program.Units?.Count ?? 0;
            foreach (var judgeScore in judgeScores.OrderBy(j => j.JudgeIndex))
            {
                var judgement = program.Judgements.FirstOrDefault(j => j.JudgeId == judgeScore.JudgeIndex);
                if (judgement == null)
                {
                    judgement = new Judgement
                    {
                        ParentResult = competitorResult,
                        JudgeId = judgeScore.JudgeIndex
                    };
                    program.Judgements.Add(judgement);
                }

                if (judgeScore.GradeOfExecutions != null)
                {
                    var goeOnes = new List<GradeOfExecution?>(unitCount);
                    for (int i = 0; i < unitCount; i++)
                    {
                        int? raw = i < judgeScore.GradeOfExecutions.Count
                            ? judgeScore.GradeOfExecutions[i]
                            : (int?)null;
                        goeOnes.Add(ToGradeOfExecutionNullable(raw));
                    }

                    judgement.GradeOfExecution = goeOnes;
                }

                if (judgeScore.SkatingComponents != null)
                {
                    judgement.SkatingComponents.Clear();
                    foreach (var kvp in judgeScore.SkatingComponents)
                    {
                        if (Enum.TryParse<SkatingComponent>(kvp.Key, out var comp))
                        {
                            judgement.SkatingComponents[comp] = kvp.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The order matters. Units are grown before their columns are written, because
        /// WriteImportedUnitColumnsFromDto skips indexes past the unit count. Judgements are
        /// written after that, since their GOE lists are sized to the final unit count. Deductions
        /// are written before the deduction score is synced from them.
        /// </summary>
        private static void WriteImportedProgramGraphToDatabase(CompetitorResult competitorResult, CompetitorResultRankLegacy rankLegacy, LanrotroAthleteResultDto athlete)
        {
            var program = competitorResult.ExecutedProgram;
            if (program == null)
            {
                return;
            }

            WriteImportedDeductionsFromDto(program, athlete);
            EnsureUnitRowsFromImportedElements(program, athlete);
            WriteImportedUnitColumnsFromDto(program, athlete);

            var judgeScores = athlete.JudgeScores;
            // Whole-judge scores take precedence over per-element GOE lists. Only one of the two
            // sources is written.
            if (judgeScores is { Count: > 0 })
            {
                WriteImportedJudgementsFromJudgeScores(competitorResult, program, judgeScores);
            }
            else if (HasElementJudgeGoes(athlete))
            {
                WriteImportedJudgementsFromElementGoes(competitorResult, program, athlete);
            }

            // Averaged components reach the legacy rank row only from judge scores, never from
            // per-element GOEs.
            if (rankLegacy != null && judgeScores is { Count: > 0 })
            {
                if (judgeScores.Any(js => js.SkatingComponents is { Count: > 0 }))
                {
                    WriteAggregatedSkatingComponentsToRankLegacy(rankLegacy, judgeScores);
                }
            }

            SyncRankLegacyDeductionScoreFromImportedProgram(rankLegacy, athlete, program);
        }

        /// <summary>
        /// A missing <c>executedElements</c> row leaves that unit's previous database values in place.
        /// </summary>
        private static void WriteImportedUnitColumnsFromDto(ExecutedProgram program, LanrotroAthleteResultDto athlete)
        {
            // Elements with an index outside the unit list are skipped. An empty element name
            // keeps the stored name.
            var units = program.Units;
            if (units == null || units.Count == 0)
            {
                return;
            }

            foreach (var el in athlete.ExecutedElements ?? Enumerable.Empty<LanrotroElementResultDto>())
            {
                var idx = el.ElementIndex;
                if (idx < 0 || idx >= units.Count)
                {
                    continue;
                }

                var unit = units[idx];
                if (!string.IsNullOrEmpty(el.ElementName))
                {
                    unit.ElementName = el.ElementName;
                }

                unit.IsSecondHalf = el.IsSecondHalf;
                unit.FallIn = el.FallIn;

                var legacy = unit.UnitScoreLegacy;
                if (legacy == null)
                {
                    // The legacy score row is created on first import and overwritten on later
                    // ones.
                    legacy = new UnitScoreLegacy { Unit = unit };
                    unit.UnitScoreLegacy = legacy;
                }

                legacy.BaseValue = el.BaseValue;
                legacy.BaseValueWithBonus = el.BaseValueWithBonus;
                legacy.Goe = el.TrimmedMeanGoe;
                legacy.Score = el.ElementScore;
            }
        }
    }
}
