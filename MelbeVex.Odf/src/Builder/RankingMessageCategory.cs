/*
 * Builds a ranking document body for a category. It first writes the header and a category-level
 * document code. The body's result status comes from the team or non-team cumulative status
 * provider, chosen by the parent event, and that status is then passed into result creation. The
 * competition element holds one ExtendedInfos entry built from the category's first segment,
 * followed by one Result entry per result built from its last segment. Every collaborator is
 * property-injected and must be set before CreateCompleteXml runs.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder
{
    public class RankingMessageCategory : ICategoryCreator
    {
        private readonly OdfMessageParameter _odfMessageParameter;
        private bodyType _body;

        public IExtendedInfosFactory ExtendedInfosFactory { get; set; }
        public IMapper Mapper { get; set; }
        public IOdfHeader OdfHeader { get; set; }
        public IResult Result { get; set; }
        public IResultStatusCumulativeFactory ResultStatusCumulativeFactory { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }
        public IResultTeam ResultTeam { get; set; }

        /// <summary>
        /// These hold the values from the most recent CreateCompleteXml call, and each call
        /// overwrites them.
        /// </summary>
        protected extendedInfosType ExtendedInfoType;
        protected IList<resultType> ResultTypeList;

        public RankingMessageCategory(OdfMessageParameter odfMessageParameter)
        {
            _odfMessageParameter = odfMessageParameter;
        }

        public bodyType CreateCompleteXml(Category category)
        {
            _body = OdfHeader.GenerateHeader(documentTypeType.DT_RANKING, _odfMessageParameter, category.ParentEvent);
            _body.DocumentCode = ResultSystemCode.GetFrom(category, Level.Category); 

            // Both branches fetch a provider, ask it for the category's ranking status and dispose
            // it through the factory; only the kind of provider differs.
            if (category.ParentEvent.IsTeamCompetition)
            {
                var resultStausCumulative = ResultStatusCumulativeFactory.GetResultStatusCumulativeTeam();
                _body.ResultStatus = Mapper.Map<resultStatusType>(resultStausCumulative.GetRankingResultStatus(category));
                ResultStatusCumulativeFactory.Dispose(resultStausCumulative);
            }
            else
            {
                var resultStausCumulative = ResultStatusCumulativeFactory.GetResultStatusCumulativeNonTeam();
                _body.ResultStatus = Mapper.Map<resultStatusType>(resultStausCumulative.GetRankingResultStatus(category));
                ResultStatusCumulativeFactory.Dispose(resultStausCumulative);
            }

            // This is set after either branch, so a ranking body always carries a result status.
            _body.ResultStatusSpecified = true;
            
            IList<object> competitionItems = new List<object>();
            IList<ItemsChoiceType> competitionItemsElementName = new List<ItemsChoiceType>();
            
            // The extended infos use a fresh parameter with message type DT_RANKING instead of the
            // instance's parameter. They take the first segment, which is null when the category
            // has no segments.
            var extendedInfosSubElement = ExtendedInfosFactory.GetExtendedInfosCumulativeResult(category.Segments.FirstOrDefault(), new OdfMessageParameter {MessageType = documentTypeType.DT_RANKING});
            ExtendedInfoType = extendedInfosSubElement.GetExtendedInfos();
            ExtendedInfosFactory.Dispose(extendedInfosSubElement);
            competitionItems.Add(ExtendedInfoType);
            competitionItemsElementName.Add(ItemsChoiceType.ExtendedInfos);

            // Results come from the last segment with a null schedule. A team event uses
            // ResultTeam and any other event uses Result; both receive the status chosen above.
            ResultTypeList = category.ParentEvent.IsTeamCompetition ? ResultTeam.CreateResultsFor(category.Segments.LastOrDefault(), null, _body.ResultStatus) : Result.CreateResultsFor(category.Segments.LastOrDefault(), null, _body.ResultStatus);
            competitionItems = competitionItems.Concat(ResultTypeList.ToList()).ToList();
            // One Result name is appended per result so names stay index-aligned with Items; for
            // example, three results give ExtendedInfos, Result, Result, Result.
            competitionItemsElementName = competitionItemsElementName.Concat(ResultTypeList.Select(resultType => ItemsChoiceType.Result).ToList()).ToList();
            
            _body.Competition = new competitionType
            {
                Items = competitionItems.ToArray(),
                ItemsElementName = competitionItemsElementName.ToArray()
            };
            return _body;
        }
    }
}
