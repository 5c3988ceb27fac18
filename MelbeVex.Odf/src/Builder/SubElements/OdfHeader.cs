/*
 * Builds the bodyType header for an ODF message from the message timestamp, the competition's ODF
 * settings and the cached ODF environment. The overload taking a CompetitionEvent forwards its
 * competition setting to the main method.
 */
#region Using Directives

using System;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

#endregion

namespace MelbeVex.Odf.Builder.SubElements
{
  /// <summary>
  /// generates an odf header for ex. header.xml and new Results in RealTime mode.
  /// </summary>
  public class OdfHeader : IOdfHeader
  {
    /// <summary>
    /// Holds the most recently generated header; each call replaces it.
    /// </summary>
    private bodyType _body;

    public IMapper Mapper     { get; set; }
    public IOdfCache OdfCache { get; set; }

    public IOdfDateTimeFormatter OdfDateTImeFormatter { get; set; }

    public bodyType GenerateHeader(documentTypeType documentType, OdfMessageParameter odfMessageParameter, CompetitionSetting competitionSetting)
    {
      // Date and LogicalDate both come from the same timestamp, and Version is fixed at 1. Without
      // ODF settings, CompetitionCode is null and Source is just FSK1. A venue code VEN gives
      // VENFSK1.
      _body = new bodyType
      {
        DocumentType    = documentType,
        CompetitionCode = competitionSetting.Odf?.CompetitionCode?.ToUpper(),
        Version         = 1,
        Date            = OdfDateTImeFormatter.GetOdfDate(odfMessageParameter.TimeStamp),
        Time            = OdfDateTImeFormatter.GetOdfTime(odfMessageParameter.TimeStamp.TimeOfDay),
        LogicalDate     = OdfDateTImeFormatter.GetOdfDate(odfMessageParameter.TimeStamp),
        Source          = $"{competitionSetting.Odf?.VenueCode}FSK1",
        FeedFlag        = Mapper.Map<feedFlagType>(OdfCache.GetCurrentOdfEnvironment())
      };

      return _body;
    }

    public bodyType GenerateHeader(documentTypeType documentType, OdfMessageParameter odfMessageParameter, CompetitionEvent competitionEvent)
    {
      return GenerateHeader(documentType, odfMessageParameter, competitionEvent.CompetitionSetting);
    }
  }
}
