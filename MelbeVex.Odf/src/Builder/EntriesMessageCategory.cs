/*
 * Builds an entries message body for a category. The document code is computed first and stored on
 * the shared parameter, a header for the parent event is generated, and then a list of entries
 * fills the competition element. Individual entries are used only for non-team events whose
 * category is singles or decathlon/heptathlon. Every other case uses team entries.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public class EntriesMessageCategory : ICategoryCreator {
    public  IEntry            Entry            { get; set; }
    public  IOdfHeader        OdfHeader        { get; set; }
    public  IResultSystemCode ResultSystemCode { get; set; }
    public  ITeamEntry        TeamEntry        { get; set; }
    private bodyType         _body;
    private readonly OdfMessageParameter _odfMessageParameter;

    public EntriesMessageCategory(OdfMessageParameter odfMessageParameter) {
        _odfMessageParameter = odfMessageParameter;
    }

    public bodyType CreateCompleteXml(Category category) {
        // The code is written onto the parameter object before the header is generated, so the
        // header call sees it. This also changes the object the caller supplied.
        _odfMessageParameter.DocumentCode = ResultSystemCode.GetFrom(category, Level.Category, false);
        _body                             = OdfHeader.GenerateHeader(documentTypeType.DT_ENTRIES, _odfMessageParameter, category.ParentEvent);
        _body.DocumentCode                = _odfMessageParameter.DocumentCode;

        IList<EntriesEntry> strEn;
        // A team event takes team entries whatever its category type. A non-team event whose
        // category is neither singles nor decathlon/heptathlon also takes team entries.
        if (category.ParentEvent.IsTeamCompetition == false) {
            if (category.Type == Category.Types.Athletics_Singles ||
                category.Type == Category.Types.Athletics_Decathlon_Heptathlon) {
                strEn = Entry.CreateEntriesFor(category);
            } else {
                strEn = TeamEntry.CreateTeamEntriesFor(category);
            }
        } else {
            strEn = TeamEntry.CreateTeamEntriesFor(category);
        }

        // Items and ItemsElementName are parallel arrays of equal length, and every entry is
        // tagged Entry. An empty entry list gives two empty arrays.
        _body.Competition = new competitionType {
            Items = strEn.Cast<object>().ToArray(),
            ItemsElementName = strEn.Select(resultType => ItemsChoiceType.Entry).ToArray()
        };

        return _body;
    }
}
