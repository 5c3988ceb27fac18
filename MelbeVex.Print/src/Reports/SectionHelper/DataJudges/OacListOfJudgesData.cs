/*
 * Builds the officials list for the OAC table from one segment, but only when the extended custom
 * templates feature has been purchased; otherwise the list is empty. Officials other than
 * assistants come first, ordered by function, judge number and name. Assistants follow, ordered by
 * judge number. Each row carries a name with Mr. or Ms., the NOC code, the nation and a function
 * label.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataJudges {
  [OrisCode(PrintTable.OAC)]
  public class OacListOfJudgesData : IDataJudgesCreator {
    private readonly Segment _segment;
    public IMapper Mapper { get; set; }

    public IPermissionManagement PermissionManagement { get; set; }

    public IPrintNamesGenerator PrintNamesGenerator { get; set; }

    public OacListOfJudgesData(Segment segment) {
      _segment = segment;
    }

    public IList<dataJudges> CreateDataJudges() {
      // PermissionManagement, Mapper and PrintNamesGenerator are set as properties and must be in
      // place before this call.
      if (PermissionManagement.IsFeaturePurchased(PermissionForFeature.ExtendedCustomTemplates))
        return CreateOacSegmentOfficials();
      IList<dataJudges> dataJudges = new List<dataJudges>();
      return dataJudges;
    }

#region Private Members

    private dataJudges CreateDataJudges(OfficialInSegment officialInSegment) {
      dataJudges judges = new dataJudges {
        Name = CreateOfficialName(officialInSegment.Person),
        NOC = officialInSegment.Person.Nation?.NocCode,
        Nation = officialInSegment.Person.Nation?.LongName,
        Function = GetFunctionDescription(officialInSegment)
      };
      return judges;
    }

    private IList<dataJudges> CreateOacSegmentOfficials() {
      List<dataJudges> dataJudges = new List<dataJudges>();
      // A null segment or null officials collection leaves both queries null, and the method then
      // returns an empty list.
      var officialInSegments = _segment?.Officials
        ?.Where(x => x.Function != SegmentOfficialFunction.Assistant)
        .OrderBy(pair => pair.Function)
        .ThenBy(pair => pair.JudgeId)
        .ThenBy(pair => pair.Person.GetName());
      var dJudges = officialInSegments?.Select(CreateDataJudges).ToList();
      if (dJudges != null) dataJudges.AddRange(dJudges);

      var officialInSegments2 = _segment?.Officials
        ?.Where(x => x.Function == SegmentOfficialFunction.Assistant)
        .OrderBy(x => x.JudgeId);
      var dJudges2 = officialInSegments2?.Select(CreateDataJudges).ToList();
      if (dJudges2 != null) dataJudges.AddRange(dJudges2);
      return dataJudges;
    }

    private string CreateOfficialName(Person person) {
      // Ms. is the default: any person who is not male, including a null person, gets Ms.
      var name = "Ms.";
      if (person != null && person.Gender == Gender.Male) name = "Mr.";
      return $"{name} {PrintNamesGenerator.GetNameLongFrom(person)}";
    }

    private string GetFunctionDescription(OfficialInSegment officialInSegment) {
      // Assistants are labelled "S" followed by their judge number, e.g. JudgeId 2 gives "S2";
      // other functions use the mapped function name.
      return officialInSegment is {Function: SegmentOfficialFunction.Assistant}
        ? "S" + officialInSegment.JudgeId
        : Mapper.Map<string>(officialInSegment?.Function);
    }

#endregion
  }
}
