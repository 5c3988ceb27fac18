/*
 * Collects the notes for each segment of a competition event, in segment start-time order, and
 * copies them into dataScheduleNotes rows tagged with that segment's result code. GetNotes is
 * inherited from NotesBaseSectionCreator, and ResultSystemCode must be set before
 * CreateScheduleNotes runs.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.Notes.Base;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataScheduleNotes
{
  [OrisCode(PrintTable.dataScheduleCompetition)]
  public class
    DataScheduleNotesSectionCreator : NotesBaseSectionCreator,
    IDataScheduleNotesSectionCreator
  {
    private readonly CompetitionEvent _competitionEvent;

    public DataScheduleNotesSectionCreator(CompetitionEvent competitionEvent)
    {
      _competitionEvent = competitionEvent;
    }

    public IResultSystemCode ResultSystemCode { get; set; }

    public IList<dataScheduleNotes> CreateScheduleNotes()
    {
      // Segments come straight from the event's Categories and cancelled ones are not skipped,
      // unlike the summary schedule built from CompetitionSetting.
      var segments = _competitionEvent.Categories
        .SelectMany(x => x.Segments)
        .OrderBy(x => x.StartTime);

      var allNotes = new List<dataScheduleNotes>();

      foreach (var segment in segments)
      {
        var notes = GetNotes(_competitionEvent, segment);
        // Each note's titles, attribute and text are copied unchanged; only RSC_Code is added, and
        // it is computed again for every note although it depends only on the segment.
        allNotes.AddRange(notes.Select(note => new dataScheduleNotes
        {
          N_LngTitle = note.N_LngTitle,
          N_Title = note.N_Title,
          N_TitleAttr = note.N_TitleAttr,
          N_Txt = note.N_Txt,
          RSC_Code = ResultSystemCode.GetFrom(segment, false)
        }));
      }

      return allNotes;
    }
  }
}
