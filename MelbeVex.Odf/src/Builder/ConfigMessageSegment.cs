/*
 * Assembles the body of a configuration document for one segment. OdfHeader creates the body from
 * the message parameters and the segment's parent event, ResultSystemCode supplies the
 * segment-level document code, and Config produces the config entries. All three properties are
 * set after construction and must be set before CreateCompleteXml runs.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder
{
    /// <summary>
    /// Builds the configuration message of one segment (judges, qualification rules and start
    /// list items).
    /// </summary>
    public class ConfigMessageSegment : ISegmentCreator
    {
        private readonly OdfMessageParameter _odfMessageParameter;

        public IOdfHeader OdfHeader { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }
        public IConfig Config { get; set; }

        public ConfigMessageSegment(OdfMessageParameter odfMessageParameter)
        {
            _odfMessageParameter = odfMessageParameter;
        }

        public bodyType CreateCompleteXml(Segment segment)
        {
            var body = OdfHeader.GenerateHeader(documentTypeType.DT_CONFIG, _odfMessageParameter, segment.ParentCategory.ParentEvent);
            body.DocumentCode = ResultSystemCode.GetFrom(segment, Level.Segment);
            // Items and ItemsElementName are parallel arrays: the Configs choice at index 0 tells
            // the serializer which element name to use for Items[0].
            body.Competition = new competitionType
            {
                Items = new object[] { new configsType { Config = CreateConfigFor(segment) } },
                ItemsElementName = new[] { ItemsChoiceType.Configs }
            };
            return body;
        }

        protected virtual configType[] CreateConfigFor(Segment segment)
        {
            return Config.CreateConfigFor(segment);
        }
    }
}
