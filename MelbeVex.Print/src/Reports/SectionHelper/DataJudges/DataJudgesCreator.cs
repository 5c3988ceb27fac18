/*
 * Builds the rows of officials (name, NOC code, nation, function, judge number, city) for the
 * officials section of several report tables, chosen by the table code passed in. When a segment
 * is known, the rows come from that segment's officials. For DonaldsCup competitions, technical
 * controllers are placed before them, and for TTD team technical delegates are added after them.
 * With no segment, the rows come from the competition-level officials, sorted by
 * CompetitionOfficialsComparer. Mapper and PrintNamesGenerator are set as properties and must be
 * in place before CreateDataJudges runs, because every row maps its function and builds its name
 * through them.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;
using Athletes = MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Print.Reports.SectionHelper.DataJudges {
    [OrisCode(PrintTable.TSA, PrintTable.TTS, PrintTable.TKENK, PrintTable.TTD, PrintTable.TASSIST, PrintTable.TPISTE,
      PrintTable.TREF, PrintTable.TDRL, PrintTable.TPE, PrintTable.TKSN, PrintTable.TKSP, PrintTable.TCRA,
      PrintTable.TCRB, PrintTable.TSQA, PrintTable.TPDA, PrintTable.TV2A, PrintTable.TV2B, PrintTable.TV2C, PrintTable.TV2D,
      PrintTable.TKTH, PrintTable.TSY, PrintTable.TOK, PrintTable.TCRF)]
  public class DataJudgesCreator : IDataJudgesCreator {
    private readonly CompetitionEvent _competitionEvent;
    private readonly PrintTable _orisCode;
    /// <summary>
    /// Null when built from a competition event, or from a category that has no free segment; a
    /// null here makes CreateDataJudges take the competition-level path.
    /// </summary>
    private readonly Segment _segment;
    public IMapper Mapper { get; set; }
    public IPrintNamesGenerator PrintNamesGenerator { get; set; }

    public DataJudgesCreator(CompetitionEvent competitionEvent, PrintTable orisCode) {
      _competitionEvent = competitionEvent;
      _orisCode = orisCode;
    }

    public DataJudgesCreator(Category category, PrintTable orisCode) {
      _competitionEvent = category.ParentEvent;
      _segment = category.Segments.FirstOrDefault(x => x.IsFreeSegment());
      _orisCode = orisCode;
    }

    public DataJudgesCreator(Segment segment, PrintTable orisCode) {
      _competitionEvent = segment.ParentCategory.ParentEvent;
      _segment = segment;
      _orisCode = orisCode;
    }

    public IList<dataJudges> CreateDataJudges() {
      if (_segment != null) {
        var dataJudges = new List<dataJudges>();
        // For DonaldsCup the competition's technical controllers are added first, so their rows
        // come before the segment's panel.
        if (_competitionEvent.CompetitionSetting.CompetitionType == CompetitionType.DonaldsCup) {
          var officialsInCompetition = _competitionEvent.CompetitionSetting
            .Officials
            .Where(x => x.Function == OfficialFunction.TechnicalController)
            .ToList();
          dataJudges.AddRange(officialsInCompetition.Select(CreateDataJudges));
        }

        dataJudges.AddRange(CreateJudgesSegment(_segment));
        AddTeamTechnicalDelegate(dataJudges);
        return dataJudges;
      }

      var dataJudgesInCompetition = new List<dataJudges>();
      dataJudgesInCompetition.AddRange(CreateJudgesCompetition(_competitionEvent));
      return dataJudgesInCompetition;
    }

    /// <summary>
    /// The Mr./Ms. prefix is used only when the additional language is English, official city/state
    /// is not printed, and the competition is not multi-sport; a null setting fails the pattern
    /// match and returns false.
    /// </summary>
    private bool AddMrOrMs() {
      var compSetting = _competitionEvent != null
        ? _competitionEvent.CompetitionSetting
        : _segment?.ParentCategory?.ParentEvent.CompetitionSetting;

      if (compSetting is not { AdditionalLanguage: AdditionalLanguage.English }) return false;
      if (compSetting.PdfUseOfficialCityState) return false;
      return !compSetting.IsMultiSportCompetition();
    }

    private void AddTeamTechnicalDelegate(ICollection<dataJudges> dataJudges) {
      // Delegates are added only for the TTD table and only when a segment exists; if no official
      // matches, nothing is added.
      if (!_orisCode.Equals(PrintTable.TTD) || _segment == null) return;
      var technicalControllers = _segment
        .ParentCategory
        .ParentEvent
        .CompetitionSetting
        .Officials
        .Where(x => x.Function == OfficialFunction.TechnicalDelegateWorlds ||
                    x.Function == OfficialFunction.TeamTechnicalDelegate ||
                    x.Function == OfficialFunction.TechnicalSpecialist)
        .ToList();
      if (!technicalControllers.Any()) return;
      foreach (dataJudges judge in technicalControllers.Select(CreateDataJudges))
        dataJudges.Add(judge);
    }

    /// <summary>
    /// Copies only the setting, id, person and function, so the TKENK function change in
    /// CreateJudgesCompetition alters the copies and leaves the stored officials as they are.
    /// </summary>
    private static OfficialInCompetition CreateCopy(OfficialInCompetition officialInCompetition) {
      var inCompetition = new OfficialInCompetition {
        CompetitionSetting = officialInCompetition.CompetitionSetting,
        Id = officialInCompetition.Id,
        Person = officialInCompetition.Person,
        Function = officialInCompetition.Function
      };
      return inCompetition;
    }

    private dataJudges CreateDataJudges(OfficialInCompetition officialInCompetition) {
      var function = Mapper.Map<string>(officialInCompetition.Function);
      // && binds tighter than ||, so a TechnicalController always gets the ISU prefix, while a
      // TechnicalSpecialist gets it only in an international competition; a mapped function text F
      // becomes "ISU F".
      function = _competitionEvent.CompetitionSetting.IsInternationalCompetition()
                 && officialInCompetition.Function == OfficialFunction.TechnicalSpecialist ||
                 officialInCompetition.Function == OfficialFunction.TechnicalController
        ? $"ISU {function}"
        : function;

      dataJudges judges = new() {
        Headline = officialInCompetition.Function == OfficialFunction.TechnicalDelegateWorlds ? "TDD" : string.Empty,
        Name = CreateOfficialName(officialInCompetition.Person),
        NOC = GetNocCode(officialInCompetition.Person.Nation),
        Nation = officialInCompetition.Person.Nation?.LongName,
        Function = function,
        City = officialInCompetition.CompetitionSetting.PdfUseOfficialCityState
          ? officialInCompetition.Person.CityState
          : string.Empty
      };
      return judges;
    }

    private dataJudges CreateDataJudges(OfficialInSegment officialInSegment) {
      dataJudges judges = new() {
        Name = CreateOfficialName(officialInSegment.Person),
        NOC = GetNocCode(officialInSegment),
        Nation = officialInSegment.Person.Nation?.LongName,
        Function = Mapper.Map<string>(officialInSegment.Function),
        JudgeNo = officialInSegment.JudgeId > 0 ? officialInSegment.JudgeId.ToString() : string.Empty,
        City = _competitionEvent.CompetitionSetting.PdfUseOfficialCityState
          ? officialInSegment.Person.CityState
          : string.Empty
      };
      return judges;
    }

    private IEnumerable<dataJudges> CreateJudgesCompetition(CompetitionEvent competitionEvent) {
      // A null event gives an empty list instead of throwing.
      var judges = competitionEvent?.CompetitionSetting
                     .Officials
                     .Select(CreateCopy)
                     .ToList()
                   ?? new List<OfficialInCompetition>();

      //only for the pdf version Entourage is aligned with sup and assitant specialist. So just change the function parameter => Entourage to assistant specialist
      if (!_orisCode.Equals(PrintTable.TKENK)) {
        return
          judges.OrderBy(pair => pair, new CompetitionOfficialsComparer())
            .Select(CreateDataJudges)
            .ToList();
      }

      // The relabelling happens before sorting and mapping, so both the comparer and the function
      // text see assistant technical specialist.
      foreach (var official in judges) {
        if (official.Function == OfficialFunction.TechnicalEntourageWorlds) {
          official.Function = OfficialFunction.AssistantTechnicalSpecialist;
        }
      }

      return judges.OrderBy(pair => pair, new CompetitionOfficialsComparer())
        .Select(CreateDataJudges)
        .ToList();
    }

    private IEnumerable<dataJudges> CreateJudgesSegment(Segment segment) {
      // TKSP and TSY drop assistants and officials with no function; every other table keeps all
      // segment officials.
      var officialInSegments = _orisCode != PrintTable.TKSP && _orisCode != PrintTable.TSY
        ? segment?.Officials?.ToList()
        : segment?.Officials?.Where(inSegment =>
          inSegment.Function != SegmentOfficialFunction.Assistant && inSegment.Function != SegmentOfficialFunction.None)
            .ToList();
      // Rows are ordered by the function enum value, then judge number, then last name.
      var officialDataJudges = officialInSegments?.OrderBy(inSegment => inSegment.Function)
        .ThenBy(inSegment => inSegment.JudgeId)
        .ThenBy(inSegment => inSegment.Person.LastName)
        .Select(CreateDataJudges)
        .ToList();

      if (_orisCode == PrintTable.TKSP || _orisCode == PrintTable.TSY) {
        // The blank assistant row goes first. Its name is 40 underscores, leaving a line to fill
        // in by hand, and it has no NOC code or judge number.
        officialDataJudges?.Insert(0,
          new dataJudges {
            Function = Mapper.Map<string>(SegmentOfficialFunction.Assistant),
            Name = "_".PadLeft(40, '_')
          });
      }

      return officialDataJudges ?? new List<dataJudges>();
    }

    private string CreateOfficialName(Athletes.Person person) {
      var name = PrintNamesGenerator.GetNameLongFrom(person);
      if (AddMrOrMs() is false) return name;
      name = person.Gender == Athletes.Gender.Male ? $"Mr. {name}" : $"Ms. {name}";
      return name;
    }

    private static string GetNocCode(OfficialInSegment segmentOfficial) {
      // Officials flagged as ISU show "ISU" instead of their nation's NOC code.
      if (segmentOfficial.IsISU) return "ISU";
      return segmentOfficial.Person.Nation?.NocCode;
    }

    private string GetNocCode(Athletes.Nation nation) {
      // On TTD every competition-level official shows "ISU"; other tables use the nation's NOC
      // code, or null when the nation is missing.
      if (!_orisCode.Equals(PrintTable.TTD)) return nation?.NocCode;
      return "ISU";
    }
  }
}
