/*
 * Builds the officials element of a segment for ODF output. Officials are sorted with
 * SegmentOfficialsComparer and numbered from 1 in that order. Each becomes an officialResultsType
 * with a code, an ODF function from sport-specific common codes, name, gender, organisation and
 * extension entries. The organisation depends on the WithOacValues flag of the message parameter
 * kept by the constructor.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

#endregion

namespace MelbeVex.Odf.Builder.SubElements
{
  /// <summary>
  ///   OdfBuilder for Officials 
  /// </summary>
  public class Officials : SubElementBase, IOfficials
  {
    /// <summary>
    /// Kept so GetNation can read WithOacValues.
    /// </summary>
    private readonly OdfMessageParameter _odfMessageParameter; 

    /// <summary>
    ///   providesOdf compatible codes for members and competitors specific for sports and disciplines
    /// </summary>
    public ICommonCodesFactory       CommonCodesFactory { get; set; } 
    public IGenderShortNames         GenderNames        { get; set; }

    public Officials(OdfMessageParameter odfMessageParameter)
      : base(odfMessageParameter)
    {
      _odfMessageParameter = odfMessageParameter;
    }

    public officialsType GetOfficialsFrom(Segment segment)
    {
      var odfOfficials = new officialsType();

      IList<officialResultsType> officialsList = new List<officialResultsType>();

      var orderNumber = 1;
      // Order values follow the comparer's sort, not the segment's stored order: the first sorted
      // official gets Order 1.
      foreach (var officialInSegment in segment.Officials.ToList().OrderBy(functionSegment => functionSegment, new SegmentOfficialsComparer()).ToList())
      {
        officialsList.Add(GetOfficialFrom(segment, officialInSegment, orderNumber++));
      }
      odfOfficials.Official = officialsList.ToArray();

      // A segment without officials yields null rather than an empty element.
      return officialsList.Count == 0 ? null : odfOfficials;

    }

    /// <summary>
    /// Maps a function to the GROUP extension value; functions not listed fall through to an empty
    /// string.
    /// </summary>
    private static string GetGroup(SegmentOfficialFunction function)
    {
      switch (function)
      {
        case SegmentOfficialFunction.TechnicalSpecialist:
        case SegmentOfficialFunction.TechnicalController:
          return "OPERATOR";

        case SegmentOfficialFunction.Judge:
          return "JUDGE";

        case SegmentOfficialFunction.TLC:
        case SegmentOfficialFunction.Referee:
        case SegmentOfficialFunction.DataOperator:
          return "TECH";

        default :
          return "";
          
      }
    }

    private string GetNation(OfficialInSegment officialInSegment)
    {
      // With OAC values the NOC code is used for everyone; otherwise ISU officials are labelled
      // ISU instead of their nation. A missing nation gives null either way.
      if (_odfMessageParameter.WithOacValues)
      {
        return officialInSegment.Person.Nation?.NocCode;
      }

      return officialInSegment.IsISU ? "ISU" : officialInSegment.Person.Nation?.NocCode;
    }

    private officialResultsType GetOfficialFrom(Segment segment, OfficialInSegment officialInSegment, int order)
    {
      // Common codes are created per official for the competition type and returned to the factory
      // once the function code has been read.
      var odfCodes = CommonCodesFactory.CreateCommonCodes(segment.ParentCategory.ParentEvent.CompetitionSetting.CompetitionType);

      var official = new officialResultsType
      {
        Code = GetCode(officialInSegment.Person, segment.ParentCategory.ParentEvent.CompetitionSetting),
        Function = odfCodes.GetOdfFunction(officialInSegment.Function),
        Order = order.ToString(),
        Bib = null,
        Description = new officialResultsDescriptionType
        {
          FamilyName = officialInSegment.Person.LastName,
          GivenName = officialInSegment.Person.FirstName,
          Gender = GenderNames.GetPersonGender(officialInSegment.Person.Gender)
          , Organisation = GetNation(officialInSegment)
          , IFId = officialInSegment.Person.FederationId
        }
      };
      CommonCodesFactory.Dispose(odfCodes);
      var extOfficialList = new List<extOfficialType>();
      // Only judges carry a POSITION entry, taken from their judge id. Every official gets a
      // GROUP entry, which is added after it.
      if (officialInSegment.Function == SegmentOfficialFunction.Judge)
      {
        // The position value is the judge id as text, so judge id 3 gives POSITION 3.
        var position = new extOfficialType("EO", "POSITION", officialInSegment.JudgeId.ToString());
        extOfficialList.Add(position);
      }

      var group = new extOfficialType("EO", "GROUP", GetGroup(officialInSegment.Function));
      extOfficialList.Add(group);

      official.ExtOfficial = extOfficialList.ToArray();
      return official;
    }
  }
}
