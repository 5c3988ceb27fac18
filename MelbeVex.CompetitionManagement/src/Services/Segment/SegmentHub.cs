/*
 * A SignalR hub serves segment and ceremony requests for the service contract, and each public
 * method opens its own NHibernate session and transaction through SessionManager. Entities are
 * loaded by id, changed with AutoMapper from request DTOs or from custom setups that SetupManager
 * returns, and then committed. Read-only calls end with Rollback. Segment defaults come from rule
 * objects that SegmentRuleFactory creates and takes back through Dispose. Schedules come from
 * calculators that SegmentScheduleCalcFactory creates and disposes. SaveSegment publishes
 * SegmentInformationChanged through EventAggregator once its transaction is committed.
 */
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.Common.Validator;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Infrastructure.Event.Segments;
using Microsoft.AspNetCore.SignalR;
using NHibernate;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Ceremony;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Categories.Parameter;
using ServiceContracts.Events.Segments;
using ServiceContracts.Events.Segments.Parameter;
using ServiceContracts.Setup;
using ServiceContracts.Settings;
using Infrastructure=MelbeVex.Infrastructure;
using CategoryDto=ServiceContracts.Events.Categories.CategoryDto;

namespace MelbeVex.CompetitionManagement.Services.Segment;

/// <summary>
/// Service implementation for Segment
/// </summary>
[Infrastructure.AuthorizeClients(Clients = "FullAccess")]
public partial class SegmentHub : Hub, ISegmentService
{
    /// <summary>
    /// Dependencies are public settable properties filled by property injection, and none is
    /// checked for null here, so each must be assigned before any service method runs.
    /// </summary>
    public IDeductionFactory DeductionFactory { get; set; }

    public IEventAggregator EventAggregator { get; set; }

    public IMapper Mapper { get; set; }

    /// <summary>
    /// Every rule that FindRuleFrom returns in this class is handed back through Dispose as soon as
    /// the needed values have been read.
    /// </summary>
    public ISegmentRuleFactory SegmentRuleFactory { get; set; }

    /// <summary>
    /// Each calculator from Create is passed back to Dispose right after CreateTimeSchedule has
    /// produced the segment's schedule.
    /// </summary>
    public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

    public ISessionManager SessionManager { get; set; }

    public ISessionNumberCalc SessionNumberCalc { get; set; }

    public ISetupManager SetupManager { get; set; }

    public IValidationManager ValidationManager { get; set; }

    public IValidationProgramFactory ValidationProgramFactory { get; set; }

    public Response DeleteCeremony(DeleteCeremonyRequest request)
    {
        using (var session = SessionManager.GetSession())
        using (var trans = session.BeginTransaction())
        {
            // Load gives NHibernate a reference without selecting the row first, so an unknown id
            // is not answered with an error response here as in the Get-based methods.
            var o = session.Load<Ceremony>(request.Id);
            session.Delete(o);

            trans.Commit();
        }

        return new Response();
    }

    public Response DeleteSegment(DeleteSegmentRequest request)
    {
        using (var session = SessionManager.GetSession())
        using (var trans = session.BeginTransaction())
        {
            var o = session.Load<Infrastructure.DomainModel.Competition.Segment>(request.Id);
            session.Delete(o);

            trans.Commit();
        }

        return new Response();
    }

    public EditSegmentParameterResponse EditParameter(EditSegmentParameterRequest request)
    {
        var response = new EditSegmentParameterResponse();
        using (var session = SessionManager.GetSession())
        using (var trans = session.BeginTransaction())
        {
            // Get returns null for an unknown id, and that case becomes an error response instead
            // of an exception. Leaving the using block without Commit writes nothing.
            var segment = session.Get<Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
            if (segment == null)
            {
                response.HasErrors = true;
                response.ErrorMessage = $"Segment with Id {request.SegmentId} not found.";

                return response;
            }

            // For international competitions the else branch returns the current detail and rolls
            // back, so their stored settings stay untouched.
            var category = segment.ParentCategory;

            // only update setting if competition is not an isu competition event
            if (!category.ParentEvent.CompetitionSetting.IsInternationalCompetition())
            {
                // first events custom rule
                var resultCategory = SetupManager.GetCategoryParameterFromCustomSetup(category);
                // When the event's custom setup has category parameters, they are mapped onto the
                // loaded category, which is persisted along with the segment at commit.
                if (resultCategory != null)
                {
                    Mapper.Map(resultCategory, category);
                }

                // than segment custom rule
                var segmentDto = GetSegmentDetailsResponse(segment);
                // segmentDto was built before any change to the segment. It is the fallback source
                // below for emptied factor lists, for the whole parameter when no custom rule
                // applies, and for the judge count.
                var resultSegment = SetupManager.GetSegmentParameterFromCustomSetup(segment);
                // has custom rule
                if (resultSegment != null)
                {
                    // create parameter first than set in
                    if (segment.SegmentParameter == null)
                    {
                        // A segment without a parameter gets a new one mapped straight from the
                        // custom setup result.
                        segment.SegmentParameter = Mapper.Map<Infrastructure.DomainModel.Parameters.SegmentParameter>(resultSegment);
                    }
                    else
                    {
                        // clear list
                        segment.SegmentParameter.SegmentSkatingComponents.Clear();
                        segment.SegmentParameter.SegmentDeductions.Clear();
                        // The flush sends the removal of the old component and deduction rows to
                        // the database before the mapped items are added in the same transaction.
                        session.Flush();
                        Mapper.Map(resultSegment, segment.SegmentParameter);
                    }
                    // updating segment from custom rule
                    Mapper.Map(resultSegment, segment);

                    // update performance and warmup time
                    if (segment.SegmentSchedule != null)
                    {
                        // A custom rule without a performance or warmup time sets that schedule
                        // value to zero instead of keeping the old one.
                        segment.SegmentSchedule.Performance = resultSegment.PerformanceTime ?? TimeSpan.Zero;
                        segment.SegmentSchedule.WarmupGroup = resultSegment.WarmupGroup ?? TimeSpan.Zero;
                    }

                    // map component factors and deduction factors in case there are deleted from a previous save with custom rules then we restore them from default
                    if (segment.SegmentParameter.SegmentSkatingComponents.Count <= 0)
                    {
                        // If the custom rule left no skating components, they are refilled from
                        // segmentDto. For example, a custom setup with components but no
                        // deductions keeps its components and gets the DTO's deduction factors.
                        foreach (var factor in segmentDto.SegmentParameter.ComponentFactors)
                        {
                            segment.SegmentParameter.SegmentSkatingComponents.Add(Mapper.Map<SegmentSkatingComponent>(factor));
                        }
                    }
                    if (segment.SegmentParameter.SegmentDeductions.Count <= 0)
                    {
                        foreach (var factor in segmentDto.SegmentParameter.DeductionFactors)
                        {
                            segment.SegmentParameter.SegmentDeductions.Add(Mapper.Map<SegmentDeduction>(factor));
                        }
                    }
                }
                else // revert to default segment if it has custom rule before
                {
                    // No custom segment rule applies, so the parameter is rebuilt from
                    // segmentDto's parameter, replacing values a former custom rule may have
                    // written.
                    if (segment.SegmentParameter == null)
                    {
                        segment.SegmentParameter = Mapper.Map<Infrastructure.DomainModel.Parameters.SegmentParameter>(segmentDto.SegmentParameter);
                    }
                    else
                    {
                        // clear list
                        segment.SegmentParameter.SegmentSkatingComponents.Clear();
                        segment.SegmentParameter.SegmentDeductions.Clear();
                        session.Flush();
                        Mapper.Map(segmentDto.SegmentParameter, segment.SegmentParameter);
                    }
                }

                // Both branches end here. The judge count always comes from segmentDto, and the
                // back reference ties the parameter to its segment before it is saved.
                segment.SegmentParameter.NumberOfJudges = segmentDto.NumberOfJudges;
                segment.SegmentParameter.Segment = segment;
                session.SaveOrUpdate(segment);
                trans.Commit();

                // return result
                response.Detail = GetSegmentDetailsResponse(segment);
            }
            else // Isu rules return unchanged response
            {
                // The detail reflects the unchanged segment, and the rollback discards nothing
                // because nothing was modified in this branch.
                response.Detail = GetSegmentDetailsResponse(segment);
                trans.Rollback();
            }
        }

        return response;
    }

    public GetCeremonyResponse GetCeremonies(GetCeremoniesRequest request)
    {
        // The list starts empty, so an event without ceremonies returns an empty list, not null.
        var response = new GetCeremonyResponse
        {
            Ceremonies = new List<CeremonyDto>()
        };

        // Validation is done in facade
        using (var session = SessionManager.GetSession())
        using (var trans = session.BeginTransaction())
        {
            var competitionEvent = session.Get<CompetitionEvent>(request.CompetitionEventIdentifier);
            // has no ceremonies
            if (competitionEvent.Ceremonies == null)
            {
                // Read-only methods close with Rollback instead of Commit, so nothing touched
                // while mapping is written back.
                trans.Rollback(); // nothing to rollback but just in case
                return response;
            }

            // Each ceremony of the event is mapped to its own DTO in the order the collection
            // yields them.
            foreach (var ceremony in competitionEvent.Ceremonies)
            {
                var dto = Mapper.Map<CeremonyDto>(ceremony);
                response.Ceremonies.Add(dto);
            }

            trans.Rollback(); // nothing to rollback but just in case
        }

        return response;
    }

    public GetSegmentDetailsResponse GetSegmentDetailsById(SegmentRequest request)
    {
        var response = new GetSegmentDetailsResponse();

        // Validation is done in facade
        using (var session = SessionManager.GetSession())
        using (var trans = session.BeginTransaction())
        {
            var segment = session.Get<Infrastructure.DomainModel.Competition.Segment>(request.Segment.Id);
            if (segment == null)
            {
                response.HasErrors = true;
                response.ErrorMessage = $"Segment with Id {request.Segment.Id} not found.";
                return response;
            }

            // The parent event is mapped into the response as the competition alongside the
            // segment detail.
            var competition = segment.ParentCategory.ParentEvent;

            // The detail is built before a missing schedule is calculated, which is why
            // PerformanceTime is filled in separately afterwards.
            response.SegmentDetail = GetSegmentDetailsResponse(segment);
            if (segment.SegmentSchedule == null)
            {
                var t = SegmentScheduleCalcFactory.Create();
                // The schedule created here only feeds this response. The transaction is rolled
                // back at the end, so it is not committed.
                segment.SegmentSchedule = t.CreateTimeSchedule(segment);
                SegmentScheduleCalcFactory.Dispose(t);
            }
            // The null-conditional leaves PerformanceTime null if no schedule could be created.
            response.SegmentDetail.SegmentParameter.PerformanceTime = segment.SegmentSchedule?.Performance;

            // set Max number of judges and current number of judges
            response.MaxNumberOfJudges = response.SegmentDetail.NumberOfJudges;
            // The maximum is the detail's NumberOfJudges, while the current count comes from the
            // segment itself with GetNumberOfJudges(false).
            response.CurrentNumberOfJudges = segment.GetNumberOfJudges(false);
            response.Competition = Mapper.Map<CompetitionDto>(competition);

            trans.Rollback(); // nothing to rollback but just in case
        }

        return response;
    }

    public GetSegmentRuleInfoResponse GetSegmentRuleInfo(SegmentRequest request)
    {
        var response = new GetSegmentRuleInfoResponse();

        // Validation is done in facade
        using (var session = SessionManager.GetSession())
        using (var tx = session.BeginTransaction())
        {
            var segment = session.Get<Infrastructure.DomainModel.Competition.Segment>(request.Segment.Id);
            if (segment == null)
            {
                response.HasErrors = true;
                response.ErrorMessage = $"Segment with Id {request.Segment.Id} not found.";
                return response;
            }

            // Both names are only read from the rule and validation setup, and the transaction is
            // rolled back afterwards.
            response.RuleName = GetSetupRuleName(segment);
            response.VerificationName = GetVerificationName(segment);

            tx.Rollback();
        }

        return response;
    }

    public ResetSegmentParameterResponse ResetParameter(ResetSegmentParameterRequest request)
    {
        var response = new ResetSegmentParameterResponse();

        using (var session = SessionManager.GetSession())
        using (var trans = session.BeginTransaction())
        {
            var segment = session.Get<Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
            if (segment == null)
            {
                response.HasErrors = true;
                response.ErrorMessage = $"Segment with Id {request.SegmentId} not found.";

                return response;
            }

            // get default rule based on segment type
            // start with cleanup first
            if (segment.SegmentParameter != null)
            {
                // The existing parameter row is deleted and flushed before the defaults are
                // applied, so the segment is saved without any parameter.
                session.Delete(segment.SegmentParameter);
                segment.SegmentParameter = null;
                session.Flush();
            }

            // The reset restores ISU verification, drops both validation names and sets BestX as
            // the qualification criteria.
            segment.VerificationRule = VerificationRule.Isu;
            segment.CustomValidationName = null;
            segment.ValidationName = null;
            segment.QualificationCriteria = QualificationCriteria.BestX;

            // The rule is looked up after the cleanup, so it is chosen from the segment's reset
            // state.
            var rule = SegmentRuleFactory.FindRuleFrom(segment);
            // A rule without a half time gives a zero start for the second half. The warmup time
            // is not changed by the reset.
            segment.StartSecondHalf = rule.HalfTime ?? TimeSpan.Zero;
            // update performance and warmup time
            if (segment.SegmentSchedule != null)
            {
                segment.SegmentSchedule.Performance = rule.Performance ?? TimeSpan.Zero;
            }
            SegmentRuleFactory.Dispose(rule);

            // set default names
            segment.Name = segment.GetDefaultName();
            // Both names are regenerated even if they had been edited before.
            segment.ShortName = segment.GetDefaultShortName();
            // The reset also renames the parent category from its level and type, and that name is
            // saved with this commit.
            SetDefaultCategoryName(segment);

            session.SaveOrUpdate(segment);
            trans.Commit();

            // return result
            response.Detail = GetSegmentDetailsResponse(segment);
        }

        return response;
    }

    public SaveCeremonyResponse SaveCeremony(SaveCeremonyRequest request)
    {
        var response = new SaveCeremonyResponse();

        // Validation is done in facade
        using (var session = SessionManager.GetSession())
        using (var trans = session.BeginTransaction())
        {
            // An id of 0 means a new ceremony. Any other id that is not found throws
            // ObjectNotFoundException.
            var ceremony = session.Get<Ceremony>(request.Ceremony.Id);
            if (ceremony == null)
            {
                if (request.Ceremony.Id != 0)
                {
                    throw new ObjectNotFoundException(request.Ceremony.Id, typeof(Ceremony));
                }

                // A new ceremony is attached to its competition event before the request values
                // are mapped onto it.
                ceremony = new Ceremony
                {
                    CompetitionEvent = session.Get<CompetitionEvent>(request.Ceremony.CompetitionEventId)
                };
            }

            Mapper.Map(request.Ceremony, ceremony);

            session.SaveOrUpdate(ceremony);

            // The id is read after SaveOrUpdate, so a new ceremony reports the id it received when
            // saved.
            response.CeremonyIdentifier = new Identifier { Id = ceremony.Id };

            trans.Commit();
        }

        return response;
    }

    public SaveSegmentResponse SaveSegment(SaveSegmentRequest request)
    {
        // Validation is done in facade
        Infrastructure.DomainModel.Competition.Segment orm;
        SegmentDetailDto responseDto;
        using (var session = SessionManager.GetSession())
        using (var trans = session.BeginTransaction())
        {
            // createNew records whether this call creates the segment. Later defaults such as
            // NumberQualified and QualificationCriteria depend on it.
            bool createNew = false;
            orm = session.Get<Infrastructure.DomainModel.Competition.Segment>(request.Setting.Id);
            // if request is send as create instance we add, otherwise we delete all old records
            if (orm == null)
            {
                // An id of 0 creates a segment under the requested category. Any other unknown id
                // throws.
                if (request.Setting.Id != 0)
                {
                    throw new ObjectNotFoundException(request.Setting.Id, typeof(CompetitionEvent));
                }
                createNew = true;
                orm = new Infrastructure.DomainModel.Competition.Segment
                {
                    ParentCategory = session.Get<Infrastructure.DomainModel.Competition.Category>(request.Setting.ParentCategoryId)
                };
            }

            // cleanup old list with criteria
            orm.SegmentParameter?.SegmentDeductions.Clear();
            // Old deductions and components are cleared and flushed before mapping, so the
            // request's lists replace the stored ones instead of adding to them.
            orm.SegmentParameter?.SegmentSkatingComponents.Clear();
            session.Flush();

            // The requested performance time is kept before mapping. Only a positive value later
            // overrides the calculated schedule: a request of 4:00 sets Performance to 4:00, while
            // null or zero keeps the calculated time.
            var orgTime = request.Setting.SegmentParameter?.PerformanceTime;
            Mapper.Map(request.Setting, orm);

            // A missing schedule is calculated from the already mapped segment, so the calculation
            // uses the new request values.
            if (orm.SegmentSchedule == null)
            {
                var t = SegmentScheduleCalcFactory.Create();
                orm.SegmentSchedule = t.CreateTimeSchedule(orm);
                SegmentScheduleCalcFactory.Dispose(t);
            }
            if (orgTime != null && orgTime.Value > TimeSpan.Zero)
            {
                orm.SegmentSchedule.Performance = orgTime.Value;
            }

            // A session number of zero or less in the request is replaced by one that
            // SessionNumberCalc computes.
            if (request.Setting.SessionNumber <= 0)
            {
                orm.SessionNumber = SessionNumberCalc.GetSessionNumber(orm);
            }
            var rule = SegmentRuleFactory.FindRuleFrom(orm);

            // The rule's half time is used when the request has no parameter or no
            // StartSecondHalf, and zero is used when the rule has none either.
            if (request.Setting.SegmentParameter == null || request.Setting.SegmentParameter.StartSecondHalf == null)
            {
                orm.StartSecondHalf = rule.HalfTime ?? TimeSpan.Zero;
            }

            // Without a parameter in the request, the rule's qualification criteria are applied
            // when the segment has a category and either the event is not multi-sport or the
            // segment is new. Existing multi-sport segments keep their criteria.
            if (request.Setting.SegmentParameter == null && orm.ParentCategory != null
                && (!orm.ParentCategory.ParentEvent.CompetitionSetting.IsMultiSportCompetition() || createNew))
            {
                orm.QualificationCriteria = rule.QualificationCriteria;
            }

            // A judge count of zero after mapping is taken as unset and replaced by the rule's
            // count.
            if (orm.NumberOfJudges == 0)
            {
                orm.NumberOfJudges = rule.NumberOfJudges;
            }

            // Only new segments get the rule's qualified count, and only if the request gives zero
            // or less.
            if (createNew && request.Setting.NumberQualified <= 0)
            {
                orm.NumberQualified = rule.GetNumberQualified();
            }
            SegmentRuleFactory.Dispose(rule);

            // calculate sort order if not done so already (new segment)
            if (request.Setting.SortOrder <= 0)
            {
                // Without a parent category the sort order falls back to 0.
                orm.SortOrder = orm.ParentCategory?.CalculateNextSegmentSortOrder() ?? 0;
            }

            // set default name and short name if not set
            if (string.IsNullOrEmpty(orm.Name) && orm.ParentCategory != null)
            {
                // Default names are only generated for a segment that has a parent category.
                orm.Name = orm.GetDefaultName();
            }
            if (string.IsNullOrEmpty(orm.ShortName) && orm.ParentCategory != null)
            {
                orm.ShortName = orm.GetDefaultShortName();
            }

            session.SaveOrUpdate(orm);
            // The commit comes before the detail is built and before SegmentInformationChanged is
            // published, so subscribers hear only about saved data and orm.Id is set for a new
            // segment.
            trans.Commit();

            // return result
            responseDto = GetSegmentDetailsResponse(orm);
        }

        // notify connected clients
        EventAggregator.GetEvent<SegmentInformationChanged>().Publish(new SegmentInformation
        {
            SegmentChange = SegmentChangeType.SegmentPropertiesChanged,
            SegmentId = orm.Id,
        });

        return new SaveSegmentResponse
        {
            Detail = responseDto
        };
    }

    /// <summary>
    /// Builds a display name from the class name of the rule that SegmentRuleFactory picks,
    /// choosing the branch by the name's prefix, compared case-insensitively.
    /// </summary>
    private string GetSetupRuleName(Infrastructure.DomainModel.Competition.Segment segment)
    {
        var rule = SegmentRuleFactory.FindRuleFrom(segment);
        var type = rule.GetType();
        SegmentRuleFactory.Dispose(rule);

        var category = segment.ParentCategory;
        var ruleName = type.Name;
        var numberLength = ruleName.Length;
        string codeIndexExtension = " (ISU)";
        var entityName = string.Empty;
        // A name starting with DEFAULT is split as a whole and gets no suffix.
        if (type.Name.StartsWith("DEFAULT", StringComparison.CurrentCultureIgnoreCase))
        {
            entityName = EnumUtils.SplitPascalCase(ruleName);
        }
        else
        {
            if (type.Name.StartsWith("CUSTOM", StringComparison.CurrentCultureIgnoreCase))
            {
                codeIndexExtension = " (CUSTOM)";
                // A CUSTOM rule name is only built when the event has both a custom segment setup
                // and a custom category setup.
                if (SetupManager.GetSegmentParameterFromCustomSetup(segment) != null)
                {
                    var result = SetupManager.GetCategoryParameterFromCustomSetup(category);
                    // A custom segment setup without a category setup returns the empty string
                    // that entityName still holds.
                    if (result == null)
                    {
                        // second is custom, but first is not custom return result in this case setup result
                        return entityName;
                    }

                    // For example, a result named "Club" with CodeIndex "3" gives "Club -
                    // CodeIndex 3 (CUSTOM)".
                    var extension = string.IsNullOrEmpty(result.CodeIndex) ? string.Empty : "CodeIndex "+ result.CodeIndex;

                    entityName = result.Name + " - " + extension + codeIndexExtension;
                }
                else
                {
                    // Without a custom segment setup the text says there is no custom rule, still
                    // followed by " (CUSTOM)".
                    entityName = "No additional custom Rule" + codeIndexExtension;
                }
            }
            else
            {
                // Names longer than six characters lose their last six characters, which are moved
                // to the end. For "JuniorSingles123456", digitLength is " 123456" and the front
                // part is "JuniorSingles".
                var digitLength = numberLength > 6 ? " " + ruleName[^6..] : string.Empty;

                // Only a CodeIndex above zero adds a mapped difficulty text, preceded by a space
                // when that text is not empty.
                var difficultyExtension = category.CodeIndex > 0 ? category.CodeIndex.MapToCodeIndexValue() : string.Empty;

                difficultyExtension = string.IsNullOrEmpty(difficultyExtension) ? string.Empty : " " + difficultyExtension;

                entityName = numberLength > 6 ? ruleName[..(numberLength - 6)] : ruleName;

                // In the example, the result is SplitPascalCase("JuniorSingles"), then any
                // difficulty text, then " 123456 (ISU)".
                entityName =  EnumUtils.SplitPascalCase(entityName) + difficultyExtension + digitLength + codeIndexExtension;
            }
        }

        return entityName;
    }

    /// <summary>
    /// Get verification name with extension isu, custom or none
    /// </summary>
    /// <param name="segment">segment return verification name</param>
    /// <returns>verification name</returns>
    private string GetVerificationName(Infrastructure.DomainModel.Competition.Segment segment)
    {
        // The rule info is found in steps: the segment's validation document, then its rules for
        // the segment's ValidationYear, then the rule element for this segment.
        var doc = ValidationManager.GetValidation(segment);
        var rules = ValidationManager.GetRulesForOneYear(doc, segment.ValidationYear);
        var xelement = ValidationManager.GetRuleForSegment(rules, segment);
        var result = ValidationManager.GetRuleInfo(xelement);
        var codeIndexExtension = GetVerificationRuleInfo(segment.VerificationRule);

        var convertedData = EnumUtils.SplitPascalCase(result.CategoryName) + " " +
                            EnumUtils.SplitPascalCase(result.DifficultyName) + " " +
                            EnumUtils.SplitPascalCase(result.CustomDifficultyName) + " " + result.CodeIndex;
        // If all four parts are empty, the text becomes "No custom Rule" for custom verification
        // and "No Rule" otherwise. Otherwise the trimmed parts are followed by the segment type.
        convertedData = string.IsNullOrEmpty(convertedData.Trim()) ? 
            segment.VerificationRule == VerificationRule.Custom ? "No custom Rule" : "No Rule" : convertedData.Trim() + " " + segment.SegmentType;
            
        // replace ladies to female or mixed If one discipline pair / ice/dance
        convertedData = convertedData.Replace("Ladies", EventGender.Mixed.Description());

        // A non-empty rule name takes precedence over the assembled text, and the verification
        // suffix is appended in both cases.
        var name = EnumUtils.SplitPascalCase(result.Name);

        return $"{(string.IsNullOrEmpty(name) ? convertedData : name)}{codeIndexExtension}";
    }

    /// <summary>
    /// Turns the verification rule into the suffix shown after names, for example " (ISU)". Values
    /// not listed give an empty suffix.
    /// </summary>
    private static string GetVerificationRuleInfo(VerificationRule verificationRule)
    {
        string codeIndexExtension;
        switch (verificationRule)
        {
            case VerificationRule.Isu:
                codeIndexExtension = " (ISU)";
                break;
            case VerificationRule.None:
                codeIndexExtension = " (NONE)";
                break;
            case VerificationRule.Custom:
                codeIndexExtension = " (CUSTOM)";
                break;
            default:
                codeIndexExtension = string.Empty;
                break;
        }

        return codeIndexExtension;
    }

    private void SetDefaultCategoryName(Infrastructure.DomainModel.Competition.Segment segment)
    {
        var category = segment.ParentCategory;
        // Type and level are mapped to contract enums so that their descriptions can be used for
        // the name.
        var type = Mapper.Map<CategoryTypeDto>(category.Type);
        var level = Mapper.Map<ServiceContracts.Events.Categories.Level>(category.Level);

        // Custom levels take the name from the custom setup, and if none is found the name starts
        // with a space before the type.
        var name = level switch
        {
            ServiceContracts.Events.Categories.Level.Custom => EnumUtils.SplitPascalCase(SetupManager.GetCustomLevel(category)?.Name) + " " + type.GetDescription(),
            _ => level.GetDescription() + " " + type.GetDescription()
        };

        // The name overwrites the category's current name, which is saved when the caller commits.
        category.Name = name;
    }
}
