/*
 * Builds a medal standings message body for a category. It generates a header against the parent
 * event, adds a document code, and places the standings list as tagged MedalStandings items.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public class MedalsMessageCategory : ICategoryCreator {
    private bodyType          _body;
    public  IOdfHeader        OdfHeader        { get; set; }
    public  IResultSystemCode ResultSystemCode { get; set; }
    public  IMedalStandings   MedalStandings   { get; set; }
    private readonly OdfMessageParameter       _odfMessageParameter;

    public MedalsMessageCategory(OdfMessageParameter odfMessageParameter) {
        _odfMessageParameter = odfMessageParameter;
    }

    public bodyType CreateCompleteXml(Infrastructure.DomainModel.Competition.Category category) {
        _body              = OdfHeader.GenerateHeader(documentTypeType.DT_MEDALS, _odfMessageParameter, category.ParentEvent);
        // The code is requested at event level even though a category is passed in. The entries
        // and medallists builders use category level.
        _body.DocumentCode = ResultSystemCode.GetFrom(category, Level.Event, false);

        IList<medalStandingsType> medalsStandings = MedalStandings.CreateMedalsStandingsFor(category);

        // Each standing gets one MedalStandings tag, so both arrays have the same length. An empty
        // list gives two empty arrays.
        _body.Competition = new competitionType {
            Items            = medalsStandings.Cast<object>().ToArray(),
            ItemsElementName = medalsStandings.Select(resultType => ItemsChoiceType.MedalStandings).ToArray()
        };

        return _body;
    }
}
