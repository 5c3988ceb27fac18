/*
 * Builds a PDF document body for one report. The header comes from OdfHeader, and the document
 * code, subtype, version and optional result status are copied from the report information. The
 * competition element then holds the extended infos followed by the PDF bytes as Base64 text.
 * ExtendedInfosFactory, Mapper and OdfHeader are property-injected and must be assigned before
 * CreateCompleteXml runs. Each call replaces the stored body and returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder
{
    public class PdfMessage:IPdfCreator
    {
        private readonly OdfMessageParameter _odfMessageParameter;
        private readonly Infrastructure.Event.Reports.ReportInformation _reportInformation;
        private bodyType _body;

        public IExtendedInfosFactory ExtendedInfosFactory { get; set; }
        public IMapper Mapper { get; set; }
        public IOdfHeader OdfHeader { get; set; }

        public PdfMessage(OdfMessageParameter odfMessageParameter, Infrastructure.Event.Reports.ReportInformation reportInformation)
        {
            _odfMessageParameter = odfMessageParameter;
            _reportInformation = reportInformation;
        }

        public bodyType CreateCompleteXml(CompetitionSetting competitionSetting)
        {
            _body = OdfHeader.GenerateHeader(documentTypeType.DT_PDF, _odfMessageParameter, competitionSetting);

            _body.DocumentCode = _reportInformation.DocumentCode;
            _body.DocumentSubtype = _reportInformation.DocumentSubType;
            _body.Version = _reportInformation.Version;
            
            // ResultStatus and ResultStatusSpecified are only touched when the report carries a
            // status; otherwise both keep whatever the header generator set.
            if (_reportInformation.ResultStatus != null)
            {
                _body.ResultStatusSpecified = true;
                _body.ResultStatus = Mapper.Map<resultStatusType>(_reportInformation.ResultStatus.Value);
            }
            
            var extendedInfosSubElementHandler = ExtendedInfosFactory.GetExtendedInfoPdf(_reportInformation);
            var extendedInfosResult = extendedInfosSubElementHandler.GetExtendedInfos();
            // The handler goes back to the factory as soon as its infos have been read, and only
            // the returned infos object is used below.
            ExtendedInfosFactory.Dispose(extendedInfosSubElementHandler);

            IList<object> competitionItems = new List<object>();
            IList<ItemsChoiceType> competitionItemsElementName = new List<ItemsChoiceType>();
            
            competitionItems.Add(extendedInfosResult);
            competitionItemsElementName.Add(ItemsChoiceType.ExtendedInfos);
            
            // Items and ItemsElementName are parallel arrays, so index 0 pairs the extended infos
            // with ExtendedInfos and index 1 pairs the Base64 text with PDFData.
            // Convert.ToBase64String throws if PdfData is null.
            competitionItems.Add(Convert.ToBase64String(_reportInformation.PdfData)); 
            competitionItemsElementName.Add(ItemsChoiceType.PDFData);
            
            _body.Competition = new competitionType
            {
                Items = competitionItems.ToArray(),
                ItemsElementName = competitionItemsElementName.ToArray()
            };
            return _body;
        }
    }
}
