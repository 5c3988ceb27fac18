/*
 * Shared base for result builders. It holds the body under construction and the pieces a subclass
 * fills in (extended infos, officials and results), and it assembles them into the competition
 * element. A subclass first calls one CreateCompleteXmlInitial overload to create the header and
 * document code, then assigns the protected fields, and finally calls CreateItemList.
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
    public class ResultBaseClass
    {
        public IMapper Mapper { get; set; }
        public IOdfHeader OdfHeader { get; set; }
        public IResult Result { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }
        protected bodyType Body;
        protected extendedInfosType ExtendedInfoType;
        protected OdfMessageParameter OdfMessageParameter;
        protected officialsType OfficialType;
        protected IList<resultType> ResultTypeList;

        /// <summary>
        /// This constructor leaves OdfMessageParameter unset. A subclass that uses it must assign
        /// the parameter before calling CreateCompleteXmlInitial, which reads its MessageType.
        /// </summary>
        public ResultBaseClass()
        {
            ExtendedInfoType = new extendedInfosType(); 
            ResultTypeList = new List<resultType>();
        }

        public ResultBaseClass(OdfMessageParameter odfMessageParameter)
        {
            OdfMessageParameter = odfMessageParameter;
            ExtendedInfoType = new extendedInfosType(); 
            ResultTypeList = new List<resultType>();
        }
        

        /// <summary>
        /// The header type comes from the parameter's MessageType, so the same method serves every
        /// message type the parameter names. The document code is computed at segment level, and
        /// segment.ParentCategory.ParentEvent must be reachable.
        /// </summary>
        public void CreateCompleteXmlInitial(Segment segment)
        {
            Body = OdfHeader.GenerateHeader(OdfMessageParameter.MessageType, OdfMessageParameter, segment.ParentCategory.ParentEvent);
            Body.DocumentCode = ResultSystemCode.GetFrom(segment, Level.Segment);           
                     
        }
        /// <summary>
        /// Category-level counterpart of the segment overload: the header uses the category's
        /// parent event and the document code is computed at category level.
        /// </summary>
        public void CreateCompleteXmlInitial(Category category)
        {
            Body = OdfHeader.GenerateHeader(OdfMessageParameter.MessageType, OdfMessageParameter, category.ParentEvent);
            Body.DocumentCode = ResultSystemCode.GetFrom(category, Level.Category);
        }
        /// <summary>
        /// Body must already come from CreateCompleteXmlInitial. Items are ordered ExtendedInfos,
        /// then Officials, then results. A null ExtendedInfoType or OfficialType is left out, while
        /// ResultTypeList must not be null. The constructors start ExtendedInfoType as an empty
        /// object, so an empty ExtendedInfos entry is emitted unless a subclass replaces it or sets
        /// it to null.
        /// </summary>
        protected void CreateItemList()
        {
            IList<object> competitionItems = new List<object>();
            IList<ItemsChoiceType> competitionItemsElementName = new List<ItemsChoiceType>();

            if (ExtendedInfoType != null)
            {
                competitionItems.Add(ExtendedInfoType);
                competitionItemsElementName.Add(ItemsChoiceType.ExtendedInfos);
            }

            if (OfficialType != null)
            {
                competitionItems.Add(OfficialType);
                competitionItemsElementName.Add(ItemsChoiceType.Officials);
            }

            competitionItems = competitionItems.Concat(ResultTypeList.ToList()).ToList();
            // Names follow the same order as items, so index i in both arrays describes the same
            // element; for example, infos, officials and two results give ExtendedInfos,
            // Officials, Result, Result.
            competitionItemsElementName = competitionItemsElementName.Concat(ResultTypeList.Select(resultType => ItemsChoiceType.Result).ToList()).ToList();

            Body.Competition = new competitionType
            {
                Items = competitionItems.ToArray(),
                ItemsElementName = competitionItemsElementName.ToArray()
            };
        }

        }
}
