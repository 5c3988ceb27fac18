/*
 * Builds a discipline medallists message body for a competition event. After the header and an
 * event-level document code, the competition element gets exactly two items in a fixed order:
 * extended infos, then the discipline. Each item carries a matching element-name tag.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public class MedalListsDisciplineMessageCompetition : ICompetitionCreator {
    public  IDiscipline    Discipline        { get; set; }
    public  IExtendedInfos ExtendedInfos     { get; set; }

    public  IOdfHeader        OdfHeader        { get; set; }
    public  IResultSystemCode ResultSystemCode { get; set; }
    private bodyType         _body;
    private readonly OdfMessageParameter _odfMessageParameter;

    public MedalListsDisciplineMessageCompetition(OdfMessageParameter odfMessageParameter) {
        _odfMessageParameter = odfMessageParameter;
    }

    public bodyType CreateCompleteXml(CompetitionEvent competitionEvent) {
        _body                  = OdfHeader.GenerateHeader(documentTypeType.DT_MEDALLISTS_DISCIPLINE, _odfMessageParameter, competitionEvent);
        // Unlike the entries builder, the code is set after the header and only on the body, so
        // the shared parameter is left unchanged.
        _body.DocumentCode = ResultSystemCode.GetFrom(competitionEvent, Level.Event, false);
        IList<object> resultList1 = new List<object>();
        IList<ItemsChoiceType> resultList2 = new List<ItemsChoiceType>();

        // If ExtendedInfos is not set, a null item is still added under the ExtendedInfos tag,
        // which keeps the two lists aligned by index.
        var extendedInfoType = ExtendedInfos?.GetExtendedInfos();
        resultList1.Add(extendedInfoType);
        resultList2.Add(ItemsChoiceType.ExtendedInfos);
           
        resultList1.Add(Discipline.CreateDisciplineFor(competitionEvent));
        resultList2.Add(ItemsChoiceType.Discipline);

        // ItemsElementName[i] names Items[i]. Index 0 is the extended infos and index 1 is the
        // discipline.
        _body.Competition = new competitionType {
            Items            = resultList1.ToArray(),
            ItemsElementName = resultList2.ToArray()
        };

        return _body;
    }
}
