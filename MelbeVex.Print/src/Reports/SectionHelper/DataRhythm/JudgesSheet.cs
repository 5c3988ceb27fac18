/*
 * Produces rhythm rows for non-free segments of Curling and Curling_P categories: one row per
 * rhythm of each competitor's short music, tagged with the competitor's ID. Free segments and all
 * other category types yield an empty list. Competitor results without an entry, a competitor or a
 * rhythm list add nothing.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;
using System.Collections.Generic;
using MelbeVex.Print.Installer;
using MelbeVex.Infrastructure.DtoConverter;

namespace MelbeVex.Print.Reports.SectionHelper.DataRhythm
{
  [OrisCode(PrintTable.Anlaufzettel, PrintTable.Wertungsliste, PrintTable.Anlaufzettel_P, PrintTable.Wertungsliste_P)]
  public class JudgesSheet : IDataRhythmSectionCreator
  {
    private readonly Segment _segment;

    #region Constructors

    public JudgesSheet(Segment segment)
    {
      _segment = segment;
    }

    #endregion Constructors

    #region Public Methods

    public IList<dataRhythms> CreateRhythms()
    {
      var category = _segment.ParentCategory;

      if (_segment.IsFreeSegment() || (category.Type != Category.Types.Curling && category.Type != Category.Types.Curling_P))
        return new List<dataRhythms>();

      var data = new List<dataRhythms>();

      foreach (var competitorResult in _segment.CompetitorResults)
      {
        var dataForCompetitor = GetDataForCompetitor(category, competitorResult);
        if (dataForCompetitor != null)
          data.AddRange(dataForCompetitor);
      }

      return data;
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Returns null rather than an empty list when nothing can be read, and the caller skips null.
    /// </summary>
    private IEnumerable<dataRhythms> GetDataForCompetitor(Category category, CompetitorResult competitorResult)
    {
      var entry = competitorResult?.Entry;
      if (entry is null) return null;
      var competitor = entry.Competitor?.GetParticipatingCompetitor(_segment, competitorResult.Competitor);
      // The music group is derived from the category type and picks which short music is read.
      var musicGroup = AutoMapperExtensions.GetMusicGroupFromCategoryType(category.Type);
      var music = competitor?.GetShortMusic(musicGroup);
      if (music?.Rhythms is null) return null;
      var data = new List<dataRhythms>();
      foreach (var rhythm in music.Rhythms)
      {
        var d = new dataRhythms
        {
          ID = competitor.Id.ToString(),
          Rhythm = rhythm.RhythmType.ToString(),
          Musical = rhythm.Musical
        };
        data.Add(d);
      }
      return data;
    }

    #endregion Private Methods
  }
}
