using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder
{
    /// <summary>
    /// Builds the clock message for one segment from the clock tick held in the feed cache: the
    /// current competitor's extended infos and a Clock element with the running time.
    /// </summary>
    public class ClockMessageSegment : ISegmentCreator
    {
        private readonly OdfMessageParameter _odfMessageParameter;

        private bodyType _body;

        public IExtendedInfosFactory ExtendedInfosFactory { get; set; }

        public IOdfCache OdfCache { get; set; }

        public IOdfHeader OdfHeader { get; set; }

        public IResultSystemCode ResultSystemCode { get; set; }

        public ClockMessageSegment(OdfMessageParameter odfMessageParameter)
        {
            _odfMessageParameter = odfMessageParameter;
        }

        public bodyType CreateCompleteXml(Segment segment)
        {
            _body = OdfHeader.GenerateHeader(documentTypeType.DT_CLOCK, _odfMessageParameter, segment.ParentCategory.ParentEvent);
            _body.DocumentCode = ResultSystemCode.GetFrom(segment, Level.Segment);

            var extendedInfos = ExtendedInfosFactory.GetExtendedInfosClock(segment);
            var projectedItem = new List<object> { extendedInfos.GetExtendedInfos() };
            var projectedItemName = new List<ItemsChoiceType> { ItemsChoiceType.ExtendedInfos };
            ExtendedInfosFactory.Dispose(extendedInfos);

            // The cache holds the tick only while the clock handler builds this message; without
            // it no Clock element is written.
            var clockInformation = OdfCache.ClockInformation;
            if (clockInformation != null)
            {
                projectedItem.Add(new clockType
                {
                    Running = clockInformation.IsRunning ? clockRunningType.Y : clockRunningType.N,
                    Time = clockInformation.RunningTime
                });
                projectedItemName.Add(ItemsChoiceType.Clock);
            }

            _body.Competition = new competitionType
            {
                Items = projectedItem.ToArray(),
                ItemsElementName = projectedItemName.ToArray()
            };

            return _body;
        }
    }
}
