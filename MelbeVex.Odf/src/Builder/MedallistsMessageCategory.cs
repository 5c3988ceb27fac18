/*
 * Builds a medallists message body for one category. It sets a header, a category-level document
 * code and an overall result status taken from the last segment. The competition element then
 * holds extended infos followed by one Medal item per medal. Extended infos are built from the
 * category's first segment with a new parameter set to the medallists type, not with the shared
 * parameter. The team or individual medal helper is chosen by the parent event's team flag, and
 * each helper is returned to its factory after use.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public class MedallistsMessageCategory : ICategoryCreator {
    public  IExtendedInfosFactory ExtendedInfosFactory { get; set; }
    public  IMedalFactory          Medal                { get; set; }
    public  IOdfHeader             OdfHeader            { get; set; }
    public  IResultSystemCode      ResultSystemCode     { get; set; }
    private bodyType              _body;
    private readonly OdfMessageParameter    _odfMessageParameter;

    public MedallistsMessageCategory(OdfMessageParameter odfMessageParameter) {
        _odfMessageParameter = odfMessageParameter;
    }

    public bodyType CreateCompleteXml(Category category) {
        _body = OdfHeader.GenerateHeader(documentTypeType.DT_MEDALLISTS, _odfMessageParameter, category.ParentEvent);
        _body.DocumentCode = ResultSystemCode.GetFrom(category, Level.Category, false);
        _body.ResultStatus = GetResultStatus(category);
        _body.ResultStatusSpecified = true;
        IList<object> resultList1 = new List<object>();
        IList<ItemsChoiceType> resultList2 = new List<ItemsChoiceType>();

        // For a category with no segments, FirstOrDefault gives null, and that null is passed to
        // the factory.
        var extendedInfosFactory = ExtendedInfosFactory.GetExtendedInfosCumulativeResult(category.Segments.FirstOrDefault(), new OdfMessageParameter { MessageType = documentTypeType.DT_MEDALLISTS});
        // A null helper adds a null item that is still tagged ExtendedInfos, so both lists stay
        // aligned.
        resultList1.Add(extendedInfosFactory?.GetExtendedInfos());
        ExtendedInfosFactory.Dispose(extendedInfosFactory);
        resultList2.Add(ItemsChoiceType.ExtendedInfos);

        IMedal medal;
        // A missing parent event counts as non-team and gets the individual medal helper.
        if (category.ParentEvent?.IsTeamCompetition ?? false) {
            medal = Medal.GetMedalTeam();
        } else {
            medal = Medal.GetMedal();
        }

        var medalsEntry = medal.GetMedals(category);
        resultList1 = resultList1.Concat(medalsEntry.ToList()).ToList();
        // Every medal gets a Medal tag. For example, three medals give four items: extended infos
        // at index 0, then the three medals.
        resultList2 = resultList2.Concat(medalsEntry.Select(resultType => ItemsChoiceType.Medal).ToList()).ToList();

        _body.Competition = new competitionType {
            Items            = resultList1.ToArray(),
            ItemsElementName = resultList2.ToArray()
        };
        
        // The medal helper is returned only after both lists have been turned into arrays.
        Medal.Dispose(medal);
        return _body;
    }

    /// <summary>
    /// PARTIAL when the category has no last segment; UNOFFICIAL while it is not official;
    /// PROVISIONAL when provisional; otherwise OFFICIAL.
    /// </summary>
    private static resultStatusType GetResultStatus(Category category) {
        Segment segment = category.GetLastSegment();
        if (segment != null) {
            // This check runs before the provisional check, so a segment that is not official
            // reports UNOFFICIAL even if its status is provisional.
            if (!segment.IsOfficial()) {
                return resultStatusType.UNOFFICIAL;
            }

            return segment.ResultStatus == Infrastructure.DomainModel.Competition.ResultStatus.Provisional
                ? resultStatusType.PROVISIONAL
                : resultStatusType.OFFICIAL;
        }

        // Reached only when GetLastSegment returns null.
        return resultStatusType.PARTIAL;
    }
}
