/*
 * Takes technical-panel input over SignalR and keeps a per-element working copy of the program in
 * the shared run-segment cache. It stores that program on the current competitor result through
 * NHibernate and echoes each change to the expert side as short prefixed strings. Most public
 * methods open a session and transaction, load the program through GetProgramFromDatabase (which
 * throws once scoring is done unless the caller skips that check), and edit the cached UnitInfoDto
 * for one index. They commit when stored data changed and roll back when only the cache changed.
 * SaveElement turns the cached entries into stored units, optionally validates them, and reloads
 * the cache from the result. Because ASP.NET Core SignalR creates a hub instance per call, state
 * that must outlive a call lives in IRunSegmentCache rather than in fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation.Deductions;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.Event;
using MelbeVex.Infrastructure.Event.Expert;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Infrastructure.Exception;
using Microsoft.AspNetCore.SignalR;
using NHibernate;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Publisher.LiveScores;
using ServiceContracts.TechnicalPanel;

namespace MelbeVex.RunSegment.Expert.TechnicalPanel;

[AuthorizeClients(Clients = "FullAccess")]
public partial class TechnicalPanelHub : Hub, ITechnicalPanelInput, IExpertUnitInfos, IScoringUnitInfos
{
    /// <summary>
    /// Prism aggregator that carries the expert echoes, the ResultChanged notices and the expert
    /// log messages.
    /// </summary>
    private readonly IEventAggregator _eventAggregator;
    /// <summary>
    /// Shared cache holding the current competitor result id, the segment id, one UnitInfoDto per
    /// element index, and the confirmation and review state; nearly every method reads or writes
    /// it.
    /// </summary>
    private readonly IRunSegmentCache _runSegmentCache;
    /// <summary>
    /// Snapshot taken in SaveElement before validation; the echo loop there compares stored names
    /// against it so only renamed elements are resent. It lives only as long as this hub instance.
    /// </summary>
    private IList<UnitInfoDto> _tempUnitInfos = new List<UnitInfoDto>();
    public TechnicalPanelHub(IRunSegmentCache runSegmentCache, IEventAggregator eventAggregator)
    {
        _runSegmentCache = runSegmentCache;
        _eventAggregator = eventAggregator;
    }

    /// <summary>
    /// These members are assigned after construction rather than through the constructor; methods
    /// use them without null checks, so all must be set before any hub method runs.
    /// </summary>
    public ILoggingWrapper LoggingWrapper { get; set; }

    public IMapper Mapper { get; set; }

    public IMinorityDeductionCalcFactory MinorityDeductionCalcFactory { get; set; }

    public INameFinder NameFinder { get; set; }

    public IPlannedElementsConverter PlannedElementsConverter { get; set; }

    public ISessionManager SessionManager { get; set; }

    public ITypeFinder TypeFinder { get; set; }

    public IUnitErrorInformation UnitErrorInformation { get; set; }

    public IValidationProgramFactory ValidationProgramFactory { get; set; }

    public Response SetUnitInfos()
    {
        using (ISession session = SessionManager.GetSession())
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                // Passes false so the cache can be rebuilt even after scoring is done; the
                // rollback follows because nothing is written.
                ExecutedProgram executedProgram = GetProgramFromDatabase(session, false);
                if (executedProgram == null)
                {
                    transaction.Rollback();
                    return new Response();
                }

                ResetAllUnitInfos(executedProgram);
                transaction.Rollback();
            }
        }

        return new Response();
    }

    public void ResetAllUnitInfos(ExecutedProgram executedProgram)
    {
        // Clearing first matters because SetAllUnitInfos only writes indexes that have a stored
        // unit, so cached entries past the last stored unit would otherwise survive.
        _runSegmentCache.ClearUnitInfos();
        SetAllUnitInfos(executedProgram);
    }

    // Temporär

    public UnitInfoDto SetTempElement(Segment segment, int index, string abbreviation, TimeSpan timeCode)
    {
        // Read-modify-write on the cached entry; every SetTemp* method below uses this pattern and
        // writes the whole entry back to the cache.
        UnitInfoDto unitInfoDto = GetTempInfo(index);

        unitInfoDto.ElementName = abbreviation;
        // An emptied element name also clears both info strings, so markers of a removed element
        // do not linger.
        if (string.IsNullOrEmpty(unitInfoDto.ElementName))
        {
            unitInfoDto.Info = string.Empty;
            unitInfoDto.Info1 = string.Empty;
        }
        else if (!unitInfoDto.ExecutionTime.HasValue || unitInfoDto.ExecutionTime.Value.Equals(TimeSpan.Zero))
        {
            // Only the first time code sticks: once ExecutionTime holds a non-zero value, entering
            // a new element at this index leaves it and its second-half flag unchanged.
            unitInfoDto.ExecutionTime = timeCode;
            unitInfoDto.IsSecondHalf = _runSegmentCache.CheckIsInSecondHalf(unitInfoDto.ExecutionTime.Value, segment.StartSecondHalf);
        }

        _runSegmentCache.SetUnitInfo(index, unitInfoDto);

        // Returns a fresh read from the cache instead of the local object, so the caller sees
        // exactly what the cache holds.
        return GetTempInfo(index);
    }

    public void SetTempElementFallIn(int index, int fallIn)
    {
        UnitInfoDto unitInfoDto = GetTempInfo(index);

        unitInfoDto.FallIn = fallIn;

        _runSegmentCache.SetUnitInfo(index, unitInfoDto);
    }

    public void SetTempElementHasChanged(int index, bool hasChanged)
    {
        UnitInfoDto unitInfoDto = GetTempInfo(index);

        unitInfoDto.HasChanged = hasChanged;

        _runSegmentCache.SetUnitInfo(index, unitInfoDto);
    }

    public void SetTempElementHasChangedJudgeIceDance(int index, bool hasChanged)
    {
        UnitInfoDto unitInfoDto = GetTempInfo(index);

        unitInfoDto.HasChangedJudgeIceDance = hasChanged;

        _runSegmentCache.SetUnitInfo(index, unitInfoDto);
    }

    public void SetTempElementIsNoValue(int index, bool isNoValue)
    {
        UnitInfoDto unitInfoDto = GetTempInfo(index);

        unitInfoDto.IsNoValue = isNoValue;

        _runSegmentCache.SetUnitInfo(index, unitInfoDto);
    }

    public void SetTempElementRecording(int index, TimeSpan? start, TimeSpan? stop)
    {
        UnitInfoDto unitInfoDto = GetTempInfo(index);

        unitInfoDto.StartRecording = start;
        unitInfoDto.StopRecording = stop;

        _runSegmentCache.SetUnitInfo(index, unitInfoDto);
    }

    public void SetTempElementReviewStatus(int index, ReviewStatus reviewStatus)
    {
        // Review status goes straight to the cache through its own setter instead of through the
        // entry read-modify-write.
        _runSegmentCache.SetElementReviewStatus(index, reviewStatus);
    }

    public UnitInfoDto SetTempInfo(int index, string info)
    {
        UnitInfoDto unitInfoDto = GetTempInfo(index);

        unitInfoDto.Info = info;

        _runSegmentCache.SetUnitInfo(index, unitInfoDto);

        return GetTempInfo(index);
    }

    public void SetTempInfo1(int index, string info)
    {
        UnitInfoDto unitInfoDto = GetTempInfo(index);

        unitInfoDto.Info1 = info;

        _runSegmentCache.SetUnitInfo(index, unitInfoDto);
    }

    public Response Confirm(ConfirmationRequest request)
    {
        using (ISession session = SessionManager.GetSession())
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                // The load runs with the scoring-done check, so a locked result throws before the
                // confirmation flag changes; the commit itself writes nothing.
                ExecutedProgram executedProgram = GetProgramFromDatabase(session);
                if (executedProgram == null)
                {
                    transaction.Rollback();
                    return new Response();
                }

                transaction.Commit();
            }
        }

        // The confirmation flag is set only after the session is closed, then ResultChanged is
        // raised.
        _runSegmentCache.SetElementListConfirmation(request.Confirmed);
        PublishProgram();

        return new Response();
    }

    public Response Deduction(DeductionRequest request, bool setFallOut = false)
    {
        // The request's deduction index is mapped onto DeductionType; an index without a defined
        // enum value is logged and ignored with an empty response.
        DeductionType deductionType = Mapper.Map<DeductionType>(request.DeductionIndex);
        if (!Enum.IsDefined(typeof(DeductionType), deductionType))
        {
            LoggingWrapper.Warn("Deduction index " + request.DeductionIndex + "not implemented");
            return new Response();
        }

        // Copied so the Falls branch can adjust it without touching the request.
        decimal value = request.Value;

        using (ISession session = SessionManager.GetSession())
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                ExecutedProgram executedProgram = GetProgramFromDatabase(session, request.CheckScoringDone);
                if (executedProgram == null)
                {
                    transaction.Rollback();
                    return new Response();
                }

                string falloutMessage = string.Empty;
                string totalMessage = string.Empty;
                string fallMessage = string.Empty;

                // Falls are split into those counted on elements (fallIn, from the calculator) and
                // the rest (fallOut), and the value is raised to at least fallIn. Example: fallIn
                // 1, request 3 gives value 3 and fallOut 2; with DisableFallIn the stored value
                // drops to 2. Request 0 with fallIn 1 gives value 1 and fallOut 0.
                if (deductionType == DeductionType.Falls)
                {
                    IMinorityDeductionCalc minorityDeductionCalc = MinorityDeductionCalcFactory.Create(executedProgram);
                    int fallIn = minorityDeductionCalc.CalculateFallsInDeduction();
                    if (value < fallIn)
                    {
                        value = fallIn;
                    }

                    decimal fallOut = value - fallIn;

                    if (minorityDeductionCalc.DisableFallIn())
                    {
                        value -= fallIn;
                    }

                    decimal totalDeduction = minorityDeductionCalc.CalculateDeduction(value, DeductionType.Falls);
                    // The calculator is handed back to the factory once the total has been
                    // computed.
                    MinorityDeductionCalcFactory.Dispose(minorityDeductionCalc);
                    SetDeduction(executedProgram, DeductionType.Falls, value);

                    // The echo carries -(fallOut + fallIn), the full fall count, even when fallIn
                    // was taken out of the stored value. It is prefixed by "K" and the request
                    // index padded to two digits, and uses the invariant culture for the decimal
                    // separator.
                    EchoToExpert($"K{request.DeductionIndex:D2}" + ((fallOut + fallIn) * -1).ToString(System.Globalization.CultureInfo.InvariantCulture));
                    // K25 carries the negated calculator total, K27 the negated fallOut and K28
                    // the negated fallIn; these three are built with interpolation and so use the
                    // current culture.
                    falloutMessage = $"K25{totalDeduction * (-1)}";
                    totalMessage = $"K27{fallOut * (-1)}";
                    fallMessage = $"K28{fallIn * -1}";
                }
                else
                {
                    SetDeduction(executedProgram, deductionType, value);

                    EchoToExpert($"K{request.DeductionIndex:D2}" + (value * -1).ToString(System.Globalization.CultureInfo.InvariantCulture));
                }

                session.SaveOrUpdate(executedProgram.Result);
                session.Flush();

                // Only the Falls branch fills falloutMessage, so these three echoes follow the
                // main K echo only for falls, after the flush and before the commit.
                if (!string.IsNullOrEmpty(falloutMessage))
                {
                    EchoToExpert(falloutMessage);
                    EchoToExpert(totalMessage);
                    EchoToExpert(fallMessage);
                }

                transaction.Commit();
            }
        }

        // After the commit, the confirmation echo is sent if elements are authorized, and then
        // ResultChanged is raised.
        CheckAndSendConfirmation();
        PublishProgram();
        return new Response();
    }

    public Response Element(ElementRequest request)
    {
        using ISession session = SessionManager.GetSession();
        using (ITransaction transaction = session.BeginTransaction())
        {
            ExecutedProgram executedProgram = GetProgramFromDatabase(session, request.CheckScoringDone);
            if (executedProgram == null)
            {
                transaction.Rollback();
                return new Response();
            }

            Segment segment = executedProgram.Result.ParentSegment;
            // The typed name is normalized to a valid abbreviation for the segment's element
            // group; when the converter returns nothing, the raw name is used, so unknown names
            // still reach the cache and the echo.
            string abbreviation = PlannedElementsConverter.GetValidAbbreviation(request.ElementName, segment.GetElementGroup());
            if (string.IsNullOrEmpty(abbreviation))
            {
                abbreviation = request.ElementName;
            }

            // The element is recorded only in the cache here; the transaction is rolled back
            // below, and units are written to the database by SaveElement.
            UnitInfoDto unitInfoDto = SetTempElement(segment, request.Index, abbreviation, request.TimeCode);

            // Echo codes carry the one-based index as two digits: index 0 gives "E01" plus the
            // abbreviation, then "B01" with the name without level, "I01" with the info and "KF01"
            // with the fall-in.
            EchoToExpert($"E{request.Index + 1:D2}{abbreviation}");

            string elementNameWithoutLevel = NameFinder.GetNameWithoutLevel(abbreviation);
            EchoToExpert($"B{request.Index + 1:D2}{elementNameWithoutLevel}");

            // A throwaway Unit lets UnitErrorInformation derive the info text for the echo without
            // touching a stored unit.
            Unit unitTmp = new Unit { ElementName = unitInfoDto.ElementName, Info = unitInfoDto.Info };
            UnitErrorInformation.SetUnitInfo(unitTmp, segment.ParentCategory);
            EchoToExpert($"I{request.Index + 1:D2}{unitTmp.Info}");

            // Fall-in is negated and formatted with one decimal in en-US, so FallIn 2 gives "-2.0"
            // and the echo "KF01-2.0" for index 0.
            string fallInString = string.Format(System.Globalization.CultureInfo.GetCultureInfo("en-US"), "{0:0.0}", unitInfoDto.FallIn * -1);
            EchoToExpert($"KF{request.Index + 1:D2}{fallInString}");

            CheckAndSendConfirmation();
            // Log text is "e", the two-digit one-based index, minutes, "." and two-digit seconds:
            // index 2 at 1:05 gives "e031.05", and a missing time gives "e030.00".
            WriteExpertLog(executedProgram.Result, $"e{request.Index + 1:00}{unitInfoDto.ExecutionTime?.Minutes ?? 0:0}.{unitInfoDto.ExecutionTime?.Seconds ?? 0:00}", "S");
            transaction.Rollback();
        }

        return new Response();
    }

    public Response ElementFallIn(ElementFallInRequest request)
    {
        using (ISession session = SessionManager.GetSession())
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                ExecutedProgram executedProgram = GetProgramFromDatabase(session, request.CheckScoringDone);
                if (executedProgram == null)
                {
                    transaction.Rollback();
                    return new Response();
                }

                int index = request.Index;

                // The cache gets the new fall-in before the stored unit does.
                SetTempElementFallIn(index, request.FallIn);
                Category category = executedProgram.Result.ParentSegment.ParentCategory;

                decimal deduction;
                // A missing Falls key counts as zero, which is the case whenever SetDeduction has
                // removed a non-positive value.
                decimal deduction2 = executedProgram.Deductions.TryGetValue(DeductionType.Falls, out decimal deductionFalls) ? deductionFalls : 0;
                IMinorityDeductionCalc minorityDeductionCalcTmp = MinorityDeductionCalcFactory.Create(executedProgram);
                // fallOut is derived from the deduction for the stored fall count, computed before
                // the unit's new FallIn is set below.
                deduction = minorityDeductionCalcTmp.CalculateDeduction(deduction2, DeductionType.Falls);
                int fallOut = minorityDeductionCalcTmp.CalculateFallsOutDeduction(deduction, DeductionType.Falls);

                // An index inside the stored units reuses that unit; otherwise the unit comes from
                // FillWithDefaultValuesUntilIndex on the unit list.
                Unit unit = index >= 0 && index < executedProgram.Units.Count ? executedProgram.Units[index] : executedProgram.Units.FillWithDefaultValuesUntilIndex(index);
                unit.FallIn = request.FallIn;
                // Info1 gets the fall marker and is flushed; Info is edited only after this flush.
                string editedInfo1 = UnitErrorInformation.SetFallToInfo(unit.Info1, unit.FallIn);
                unit.Info1 = editedInfo1;
                session.SaveOrUpdate(unit);
                session.Flush();

                string editedInfo = UnitErrorInformation.SetFallToInfo(unit.Info, unit.FallIn);
                unit.Info = editedInfo;

                // Total falls are fallOut plus fallIn, or fallOut alone when fall-in is disabled.
                // Example: fallOut 2 and fallIn 1 store 3, or 2 when disabled; a total of 0
                // removes the Falls key.
                int fallIn = minorityDeductionCalcTmp.CalculateFallsInDeduction();
                int totalFall = minorityDeductionCalcTmp.DisableFallIn() ? fallOut : fallOut + fallIn;
                deduction = minorityDeductionCalcTmp.CalculateDeduction(totalFall, DeductionType.Falls);
                SetDeduction(executedProgram, DeductionType.Falls, totalFall);

                session.SaveOrUpdate(executedProgram.Result);
                MinorityDeductionCalcFactory.Dispose(minorityDeductionCalcTmp);

                transaction.Commit();

                // After the commit, the raw info and Info1 go to the cache first. The
                // category-aware SetTempInfo then applies its fall-marker and sorting rules, and
                // its result drives the echoes.
                ElementInfoRequest elementInfoRequest = new ElementInfoRequest { Info = editedInfo, CheckScoringDone = request.CheckScoringDone, Index = index };
                SetTempInfo(elementInfoRequest.Index, elementInfoRequest.Info);
                SetTempInfo1(elementInfoRequest.Index, editedInfo1);
                UnitInfoDto unit1 = SetTempInfo(category, elementInfoRequest.Index, elementInfoRequest.Info);

                Unit unitTmp = new Unit { ElementName = unit1.ElementName, Info = unit1.Info };
                // Info is derived only when the element has a name; otherwise the cached info is
                // echoed unchanged.
                if (!string.IsNullOrEmpty(unitTmp.ElementName))
                {
                    UnitErrorInformation.SetUnitInfo(unitTmp, category);
                }

                EchoToExpert($"I{index + 1:D2}{unitTmp.Info}");

                string fallInString = string.Format(System.Globalization.CultureInfo.GetCultureInfo("en-US"), "{0:0.0}", unit1.FallIn * -1);
                EchoToExpert($"KF{index + 1:D2}{fallInString}");

                // Same K message sequence as the Falls branch of Deduction, with the Falls enum
                // value as the two-digit index.
                EchoToExpert($"K{(int)DeductionType.Falls:D2}" + ((fallOut + fallIn) * -1).ToString(System.Globalization.CultureInfo.InvariantCulture));
                EchoToExpert($"K25{deduction * decimal.MinusOne}");
                EchoToExpert($"K27{fallOut * -1}");
                EchoToExpert($"K28{fallIn * -1}");
            }
        }

        PublishProgram();
        return new Response();
    }

    public Response ElementInfo(ElementInfoRequest request)
    {
        bool needsRecalculation;
        using (ISession session = SessionManager.GetSession())
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                ExecutedProgram executedProgram = GetProgramFromDatabase(session, request.CheckScoringDone);
                if (executedProgram == null)
                {
                    transaction.Rollback();
                    return new Response();
                }

                UnitInfoDto unitInfoDto = GetTempInfo(request.Index);
                // A '>' in either the new info or the current cached info forces a SaveElement
                // pass. This is checked before the cache entry is overwritten below, since the old
                // info is lost after that.
                needsRecalculation = !string.IsNullOrEmpty(request.Info) && request.Info.Contains('>') || (!string.IsNullOrEmpty(unitInfoDto?.Info) && unitInfoDto.Info.Contains('>'));

                Category category = executedProgram.Result.ParentSegment.ParentCategory;

                unitInfoDto = SetTempInfo(category, request.Index, request.Info);

                Unit unitTmp = new Unit { ElementName = unitInfoDto.ElementName, Info = unitInfoDto.Info };
                UnitErrorInformation.SetUnitInfo(unitTmp, category);
                EchoToExpert($"I{request.Index + 1:D2}{unitTmp.Info}");

                // Only the cache changed, so the transaction is rolled back.
                transaction.Rollback();
            }
        }

        if (needsRecalculation)
        {
            // The recalculation stores units without validation and without the per-element echo
            // loop; only this path ends with PublishProgram.
            SaveElement(false, false, request.CheckScoringDone);
        }
        else
        {
            CheckAndSendConfirmation();
        }

        return new Response();
    }

    public Response ElementRecording(ServiceContracts.Cutter.ElementRecordingRequest request)
    {
        using ISession session = SessionManager.GetSession();
        using (ITransaction transaction = session.BeginTransaction())
        {
            ExecutedProgram executedProgram = GetProgramFromDatabase(session, request.CheckScoringDone);
            if (executedProgram == null)
            {
                transaction.Rollback();
                return new Response();
            }

            int index = request.Index;

            // The cache is always updated; the stored unit only when the index falls within the
            // existing units.
            SetTempElementRecording(index, request.Start, request.Stop);

            if (index >= 0 && index < executedProgram.Units.Count)
            {
                Unit element = executedProgram.Units[index];
                element.StartRecording = request.Start;
                element.StopRecording = request.Stop;
                session.SaveOrUpdate(element);
            }

            transaction.Commit();
        }

        return new Response();
    }

    public Response ElementTimeCode(ElementTimeCodeRequest request)
    {
        using (ISession session = SessionManager.GetSession())
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                ExecutedProgram executedProgram = GetProgramFromDatabase(session, request.CheckScoringDone);
                if (executedProgram == null)
                {
                    transaction.Rollback();
                    return new Response();
                }

                int index = request.Index;

                SetTempElementTimeCode(request, executedProgram.Result.ParentSegment);

                if (index >= 0 && index < executedProgram.Units.Count)
                {
                    Unit element = executedProgram.Units[index];
                    // The second-half flag is recomputed from the time code for both cache and
                    // stored unit, replacing any value set through SetSecondHalf.
                    element.IsSecondHalf = _runSegmentCache.CheckIsInSecondHalf(request.TimeCode, executedProgram.Result.ParentSegment.StartSecondHalf);
                    element.ExecutionTime = request.TimeCode;
                    session.SaveOrUpdate(element);
                }

                transaction.Commit();
            }
        }

        PublishProgram();
        return new Response();
    }

    public Response Review(ReviewRequest request)
    {
        using (ISession session = SessionManager.GetSession())
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                // The load serves only the scoring-done check, which throws when the result is
                // locked; nothing is written, and the review status goes to the cache afterwards.
                ExecutedProgram executedProgram = GetProgramFromDatabase(session);
                if (executedProgram == null)
                {
                    transaction.Rollback();
                    return new Response();
                }

                transaction.Rollback();
            }
        }

        SetTempElementReviewStatus(request.ElementIndex, request.ReviewStatus);
        PublishProgram();
        return new Response();
    }

    public Response Save(ScoringDoneRequest request)
    {
        // Save stores without validation; SaveAndVerify also validates and recomputes element
        // deductions. Both send the per-element echoes.
        return SaveElement(false, true, request.CheckScoringDone);
    }

    public Response SaveAndVerify(ScoringDoneRequest request)
    {
        return SaveElement(true, true, request.CheckScoringDone);
    }

    public Response SetSecondHalf(SetSecondHalfRequest request)
    {
        using (ISession session = SessionManager.GetSession())
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                ExecutedProgram executedProgram = GetProgramFromDatabase(session, request.CheckScoringDone);
                if (executedProgram == null)
                {
                    transaction.Rollback();
                    return new Response();
                }

                int index = request.Index;

                // Manual override of the second-half flag; a later ElementTimeCode call recomputes
                // it from time.
                SetTempSecondHalf(request);

                if (index >= 0 && index < executedProgram.Units.Count)
                {
                    Unit element = executedProgram.Units[index];
                    element.IsSecondHalf = request.IsSet;
                    session.SaveOrUpdate(element);
                }

                transaction.Commit();
            }
        }

        PublishProgram();
        return new Response();
    }

    public Response StartRecording(ServiceContracts.Cutter.StartRecordingRequest request)
    {
        using (ISession session = SessionManager.GetSession())
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                ExecutedProgram executedProgram = GetProgramFromDatabase(session, request.CheckScoringDone);
                if (executedProgram == null)
                {
                    transaction.Rollback();
                    return new Response();
                }

                // Stored by saving the Result, the same way the other methods write program-level
                // data.
                executedProgram.StartRecording = request.StartRecording;

                session.SaveOrUpdate(executedProgram.Result);

                transaction.Commit();
            }
        }

        return new Response();
    }

    private static void CalculateElementDeduction(ExecutedProgram executedProgram)
    {
        Category category = executedProgram.Result.ParentSegment.ParentCategory;
        // Element deductions are summed only for ice dance and synchronized skating categories;
        // other categories keep whatever value they already had.
        if (category.Type != Category.Types.IceDance && category.Type != Category.Types.SynchronizedSkating)
        {
            return;
        }

        // Example: unit deductions of 1 and 0.5 store 1.5; if all are zero, SetDeduction removes
        // the key.
        decimal sumElementDeduction = executedProgram.Units.Sum(unit => unit.Deduction);

        SetDeduction(executedProgram, DeductionType.ElementDeductions, sumElementDeduction);
    }

    private void CheckAndSendConfirmation()
    {
        // "F200" is echoed only when the cache reports the elements as authorized; otherwise
        // nothing is sent.
        if (_runSegmentCache.AreElementsAuthorized())
        {
            EchoToExpert("F200");
        }
    }

    private void EchoToExpert(string message)
    {
        _eventAggregator.GetEvent<ExpertEchoEvent>().Publish(message);
    }

    private ExecutedProgram GetProgramFromDatabase(ISession session, bool checkScoringDone = true)
    {
        ExecutedProgram executedProgram = LoadProgramFromDatabase(session);

        if (executedProgram == null)
        {
            return null;
        }

        // Returns the program when the check is off or scoring is still open. When locked, the
        // cache is reloaded from the database and CompetitorResultAlreadyLocked is thrown, leaving
        // the caller's using blocks without a commit.
        if (!checkScoringDone || !executedProgram.ScoringDone)
        {
            return executedProgram;
        }

        // is scoring done, so we reset the UnitInfos again, which should be ok
        ResetAllUnitInfos(executedProgram);

        throw new CompetitorResultAlreadyLocked();
    }

    private UnitInfoDto GetTempInfo(int index)
    {
        return _runSegmentCache.GetUnitInfo(index);
    }

    private ExecutedProgram LoadProgramFromDatabase(ISession session)
    {
        // The id comes from the cache; a missing result or executed program yields null, and
        // callers then return an empty Response.
        CompetitorResult competitorResult = session.Get<CompetitorResult>(_runSegmentCache.GetCurrentCompetitorResultId());

        return competitorResult?.ExecutedProgram;
    }

    private void PublishProgram()
    {
        // The notice carries ids read from the cache, not from the program the caller loaded.
        ResultInformation resultInformation = new ResultInformation { Result = ResultType.TechnicalPanelInput, CompetitorResultId = _runSegmentCache.GetCurrentCompetitorResultId(), SegmentId = _runSegmentCache.GetSegmentId() };

        _eventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);
    }

    private Response SaveElement(bool verify = true, bool echoToExpert = true, bool checkScoringDone = true)
    {
        using (ISession session = SessionManager.GetSession())
        {
            using (ITransaction transaction = session.BeginTransaction())
            {
                ExecutedProgram executedProgram = GetProgramFromDatabase(session, checkScoringDone);
                if (executedProgram == null)
                {
                    transaction.Rollback();
                    return new Response();
                }

                Segment segment = executedProgram.Result.ParentSegment;
                // lastIndex is one past the last entry that has an element name or a positive
                // FallIn. Example: names at 0 to 2, with 3 and 4 empty, give 3. An empty cache
                // leaves it at 0.
                int lastIndex = 0;
                IList<UnitInfoDto> unitInfos = _runSegmentCache.GetUnitInfos();
                if (unitInfos.Count > 0)
                {
                    UnitInfoDto last = unitInfos.LastOrDefault(dto => (dto.ElementName?.Length > 0) || dto.FallIn > 0);
                    lastIndex = unitInfos.IndexOf(last) + 1;
                }

                // remove leftover elements from db
                for (int i = executedProgram.Units.Count - 1; i >= lastIndex; i--)
                {
                    // Walks backwards so RemoveAt does not shift indexes still to be visited; with
                    // lastIndex 0, every stored unit is deleted.
                    session.Delete(executedProgram.Units[i]);
                    executedProgram.Units.RemoveAt(i);
                }

                for (int i = 0; i < lastIndex; i++)
                {
                    UnitInfoDto unitInfoDto = unitInfos[i];
                    // Gets the unit for the entry's position, then copies the DTO fields onto it.
                    Unit unit = executedProgram.Units.FillWithDefaultValuesUntilIndex(unitInfos.IndexOf(unitInfoDto));
                    Mapper.Map(unitInfoDto, unit);

                    // Info is derived first, and the fall markers are then added back to both Info
                    // and Info1.
                    UnitErrorInformation.SetUnitInfo(unit, segment.ParentCategory);

                    // re-add existing fall-ins if we do a recalculation
                    unit.Info = UnitErrorInformation.SetFallToInfo(unit.Info, unit.FallIn);
                    unit.Info1 = UnitErrorInformation.SetFallToInfo(unit.Info1, unit.FallIn);
                }

                // Units are written and flushed before the snapshot below is taken.
                session.SaveOrUpdate(executedProgram.Result);
                session.Flush();

                // with roundtrip to convert to real enum in database
                _tempUnitInfos = GetTempUnitInfos(executedProgram);

                if (verify)
                {
                    // ValidateProgram logs its own failures, so saving continues. The element
                    // deduction sum applies only to ice dance and synchronized skating, and the
                    // program is saved again afterwards.
                    ValidateProgram(executedProgram);
                    CalculateElementDeduction(executedProgram);
                    session.SaveOrUpdate(executedProgram.Result);
                    session.Flush();
                }

                // The cache is reloaded from the stored units, so it reflects any changes made by
                // validation.
                SetAllUnitInfos(executedProgram);

                if (echoToExpert)
                {
                    // "V1" is sent once, before the per-element echoes.
                    EchoToExpert("V1");

                    for (int uIndex = 0; uIndex < executedProgram.Units.Count; uIndex++)
                    {
                        Unit unit = executedProgram.Units[uIndex];

                        string tmpNameElementName = _tempUnitInfos[uIndex].ElementName;
                        if (!string.Equals(unit.ElementName, tmpNameElementName))
                        {
                            EchoToExpert($"E{uIndex + 1:D2}{unit.ElementName}");

                            string elementNameWithoutLevel = NameFinder.GetNameWithoutLevel(unit.ElementName);
                            EchoToExpert($"B{uIndex + 1:D2}{elementNameWithoutLevel}");
                        }

                        // "N" when TypeFinder reports a no-value element, otherwise "V".
                        string echoMessageNV = TypeFinder.IsNoValueElement(unit.ElementName, executedProgram.Result.ParentSegment) ? "N" : "V";
                        EchoToExpert($"D{uIndex + 1:D2}{echoMessageNV}");
                        EchoToExpert($"I{uIndex + 1:D2}{unit.Info}");

                        string fallInString = string.Format(System.Globalization.CultureInfo.GetCultureInfo("en-US"), "{0:0.0}", unit.FallIn * -1);
                        EchoToExpert($"KF{uIndex + 1:D2}{fallInString}");
                    }
                }

                // The element-deduction echo is sent on every SaveElement, including runs without
                // verification.
                SendElementByVerifyDeduction(executedProgram);

                transaction.Commit();
            }
        }

        CheckAndSendConfirmation();
        PublishProgram();
        return new Response();
    }

    private void SendElementByVerifyDeduction(ExecutedProgram executedProgram)
    {
        // A missing key echoes "K", the two-digit enum value and "0". Otherwise the value is
        // formatted with one decimal in en-US and not negated, so 1.5 gives "1.5".
        if (!executedProgram.Deductions.TryGetValue(DeductionType.ElementDeductions, out decimal deductionValue))
        {
            EchoToExpert($"K{(int)DeductionType.ElementDeductions:00}0");
            return;
        }

        string fallInString = string.Format(System.Globalization.CultureInfo.GetCultureInfo("en-US"), "{0:0.0}", deductionValue);
        EchoToExpert($"K{(int)DeductionType.ElementDeductions:00}" + fallInString);
    }

    private void SetAllUnitInfos(ExecutedProgram executedProgram)
    {
        if (executedProgram == null)
        {
            return;
        }

        Segment segment = executedProgram.Result.ParentSegment;

        foreach (Unit unit in executedProgram.Units)
        {
            // The position comes from IndexOf for each unit; cached entries at indexes without a
            // stored unit are left untouched.
            int index = executedProgram.Units.IndexOf(unit);

            _runSegmentCache.SetUnitInfo(index, Mapper.Map<UnitInfoDto>(unit));

            // The no-value flag goes in as a second write to the same entry, after the mapped DTO.
            bool isNoValue = TypeFinder.IsNoValueElement(unit.ElementName, segment);
            SetTempElementIsNoValue(index, isNoValue);
        }
    }

    private static void SetDeduction(ExecutedProgram executedProgram, DeductionType deductionType, decimal deductionValue)
    {
        IDictionary<DeductionType, decimal> deductions = executedProgram.Deductions;

        // Write then remove: zero or negative values never remain, so a later TryGetValue sees the
        // key as missing and treats it as zero.
        deductions[deductionType] = deductionValue;
        if (deductionValue <= decimal.Zero)
        {
            deductions.Remove(deductionType);
        }
    }

    private void SetTempElementTimeCode(ElementTimeCodeRequest request, Segment segment)
    {
        UnitInfoDto unitInfoDto = GetTempInfo(request.Index);
        unitInfoDto.ExecutionTime = request.TimeCode;
        // The second-half flag is recomputed from the new time code against the segment's
        // StartSecondHalf.
        unitInfoDto.IsSecondHalf = _runSegmentCache.CheckIsInSecondHalf(unitInfoDto.ExecutionTime.Value, segment.StartSecondHalf);

        _runSegmentCache.SetUnitInfo(request.Index, unitInfoDto);
    }

    private UnitInfoDto SetTempInfo(Category category, int index, string info)
    {
        UnitInfoDto unitInfoDto = GetTempInfo(index);
        // The guard applies only when an entry and new info exist and the new info is non-empty or
        // the element has no name; clearing the info of a named element therefore bypasses the
        // fall-marker protection.
        if ((unitInfoDto != null) && (info != null) && ((!string.IsNullOrEmpty(info)) || string.IsNullOrEmpty(unitInfoDto.ElementName)))
        {
            // Info already holding a fall marker is kept as is, except in ice dance or synchronized
            // skating when the old or new info has '!' or 'e'. The first check on 'F' already
            // covers the "F2", "F3" and "Fx" cases.
            if (unitInfoDto.Info.Contains('F'.ToString()) || unitInfoDto.Info.Contains("F2") || unitInfoDto.Info.Contains("F3") || unitInfoDto.Info.Contains("Fx"))
            {
                if (((category.Type != Category.Types.IceDance) && (category.Type != Category.Types.SynchronizedSkating)) || (!unitInfoDto.Info.Contains('!') && !unitInfoDto.Info.Contains('e') && !info.Contains('!') && !info.Contains('e')))
                {
                    return unitInfoDto;
                }
            }
        }

        // Sorting uses char order, so "e!" becomes "!e", since '!' sorts before 'e'.
        if (category.Type == Category.Types.IceDance || category.Type == Category.Types.SynchronizedSkating)
        {
            if (info != null)
            {
                if (info.Contains('!') || info.Contains('e'))
                {
                    // In ice dance and synchronized skating, info containing '!' or 'e' is stored
                    // with its characters sorted, so equal sets of markers give the same string.
                    info = string.Concat(info.OrderBy(c => c));
                }
            }
        }

        // Writes through the plain SetTempInfo overload, then rereads the entry so the caller gets
        // the cached state.
        SetTempInfo(index, info);
        unitInfoDto = GetTempInfo(index);

        return unitInfoDto;
    }

    private void SetTempSecondHalf(SetSecondHalfRequest request)
    {
        UnitInfoDto unitInfoDto = GetTempInfo(request.Index);
        unitInfoDto.IsSecondHalf = request.IsSet;

        _runSegmentCache.SetUnitInfo(request.Index, unitInfoDto);
    }

    private void ValidateProgram(ExecutedProgram executedProgram)
    {
        try
        {
            Segment segment = executedProgram.Result.ParentSegment;
            IValidationProgram validationProgram = ValidationProgramFactory.Create(segment);
            // The validated list feeds the variety bonus; any exception is logged and leaves
            // VarietyBonus unchanged.
            IList<Unit> unitList = validationProgram.Validate(executedProgram.Units);
            executedProgram.VarietyBonus = validationProgram.GetVarietyBonus(unitList);
            ValidationProgramFactory.Dispose(validationProgram);
        }
        catch (Exception exception)
        {
            LoggingWrapper.Error(exception, "Validate Program");
        }
    }

    private void WriteExpertLog(CompetitorResult competitorResult, string message, string mode)
    {
        // The log entry carries the result's segment, its start number and the local time of the
        // call.
        _eventAggregator.GetEvent<MessageReceivedEvent>().Publish(new MessageInfoDto { Segment = competitorResult.ParentSegment, SkaterId = competitorResult.StartNumber, Message = message, Mode = mode, TimeStamp = DateTime.Now });
    }
}
