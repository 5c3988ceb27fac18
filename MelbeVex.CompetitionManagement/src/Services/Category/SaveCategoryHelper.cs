/*
 * Reads category rule flags and the result system code, and creates or updates a category. The
 * read methods open a transaction only to look data up, and they always roll it back. SaveCategory
 * maps the request settings onto a new or existing category and commits. When the category is new,
 * or its level, type or custom level name changed, it recomputes the category's CodeIndex through
 * the parent event before committing. It then returns the saved category together with its result
 * system code.
 */
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Exception;
using NHibernate;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Entries;
using System;

namespace MelbeVex.CompetitionManagement.Services.Category
{
    public class SaveCategoryHelper
    {
        public ICategoryRuleFactory CategoryRuleFactory { get; set; }
        public ILoggingWrapper LoggingWrapper { get; set; }
        public IMapper Mapper { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }
        public ISessionManager SessionManager { get; set; }
        public ISetupManager SetupManager { get; set; }

        /// <summary>
        /// A missing category yields an empty default response, not null. The rule object obtained
        /// from the factory is handed back through CategoryRuleFactory.Dispose after its four flags
        /// are copied.
        /// </summary>
        public GetCategoryRulesResponse GetCategoryRules(GetCategoryRulesRequest request)
        {
            var dto = new GetCategoryRulesResponse();
            using (ISession session = SessionManager.GetSession())
            {
                using (ITransaction tx = session.BeginTransaction())
                {
                    Infrastructure.DomainModel.Competition.Category category = session.Get<Infrastructure.DomainModel.Competition.Category>(request.CategoryId);
                    if (category != null)
                    {
                        ICategoryRule rule = CategoryRuleFactory.FindRuleFrom(category);
                        dto.CalculateFallDeduction = rule.GetCalculateFallDeduction();
                        dto.DisableFallInDeduction = rule.GetDisableFallInDeduction();
                        dto.LevelMapIndex = rule.GetLevelMapIndex();
                        dto.ShowBonusOption = rule.GetShowBonusOption();
                        CategoryRuleFactory.Dispose(rule);
                    }
                    tx.Rollback();
                }
            }

            return dto;
        }

        /// <summary>
        /// Returns null when the category does not exist. Both branches roll back because nothing
        /// is written.
        /// </summary>
        public GetResultSystemCodeResponse GetResultSystemCode(GetEntriesRequest request)
        {
            using (ISession session = SessionManager.GetSession())
            {
                using (ITransaction tx = session.BeginTransaction())
                {
                    Infrastructure.DomainModel.Competition.Category category = session.Get<Infrastructure.DomainModel.Competition.Category>(request.CategoryId);
                    if (category != null)
                    {
                        string code = ResultSystemCode.GetFrom(category, MelbeVex.Infrastructure.Common.Level.Event, false);
                        var response = new GetResultSystemCodeResponse { ResultSystemCode = code };
                        tx.Rollback();
                        return response;
                    }

                    tx.Rollback();
                    return null;
                }
            }
        }

        public SaveCategoryResponse SaveCategory(SaveCategoryRequest request)
        {
            CategoryDto detail;
            var checkCodeIndex = false;
            using (ISession session = SessionManager.GetSession())
            {
                using (ITransaction tx = session.BeginTransaction())
                {
                    // Get returns null both for id 0 and for an unknown id. Only a nonzero unknown
                    // id is an error. Id 0 means a new category is created under the event given
                    // by ParentEventId.
                    Infrastructure.DomainModel.Competition.Category category = session.Get<Infrastructure.DomainModel.Competition.Category>(request.Setting.Id);
                    if (category == null)
                    {
                        if (request.Setting.Id != 0)
                            throw new ObjectNotFoundException(request.Setting.Id, typeof(CompetitionEvent));
                        category = new Infrastructure.DomainModel.Competition.Category(session.Load<CompetitionEvent>(request.Setting.ParentEventId), Mapper.Map<Infrastructure.DomainModel.Competition.Category.Types>(request.Setting.Type));
                        checkCodeIndex = true;
                    }
                    else
                    {
                        var level = Mapper.Map<Infrastructure.DomainModel.Competition.Category.Levels>(request.Setting.Level);
                        var type = Mapper.Map<Infrastructure.DomainModel.Competition.Category.Types>(request.Setting.Type);
                        string customLevelName = request.Setting.CustomLevelName;
                        // Any change in level, type or custom level name forces a new code index.
                        // The name comparison is ordinal, and two null names count as equal.
                        if (level != category.Level || type != category.Type || !string.Equals(customLevelName, category.CustomLevelName))
                        {
                            checkCodeIndex = true;
                        }
                    }

                    // The request settings are copied onto the category before CodeIndex is
                    // touched, so the mapper's value does not survive when a recalculation is
                    // needed.
                    Mapper.Map(request.Setting, category);
                    // The category is first saved with CodeIndex -1, and only then does the parent
                    // event compute the next index for it. After that the category is saved again
                    // with the real value.
                    if (checkCodeIndex)
                        category.CodeIndex = -1;
                    session.SaveOrUpdate(category);
                    if (checkCodeIndex)
                    {
                        category.CodeIndex = ReCalcCodeIndex(request, session, category);
                        session.SaveOrUpdate(category);
                    }

                    // A failed commit is logged and rethrown as SaveCategoryException. The message
                    // suggests a duplicate code order as the likely cause.
                    try
                    {
                        tx.Commit();
                    }
                    catch (System.Exception exception)
                    {
                        LoggingWrapper.Error(exception, "Save Category Helper");
                        throw new SaveCategoryException("Could not save category. Maybe duplicate Code Oder?");
                    }

                    // The response is mapped after the commit, so it carries the recalculated
                    // CodeIndex.
                    detail = Mapper.Map<CategoryDto>(category);
                    detail.CategoryResultSystemCode = ResultSystemCode.GetFrom(category, MelbeVex.Infrastructure.Common.Level.Event, false);
                }
            }

            return new SaveCategoryResponse { Detail = detail };
        }

        /// <summary>
        /// The parent event is taken from the request's ParentEventId rather than from the category
        /// itself.
        /// </summary>
        private static int ReCalcCodeIndex(SaveCategoryRequest request, ISession session, Infrastructure.DomainModel.Competition.Category currentCategory)
        {
            CompetitionEvent parentEvent = session.Load<CompetitionEvent>(request.Setting.ParentEventId);
            return parentEvent.CalculateNextCategoryCodeIndex(currentCategory);
        }
    }
}
