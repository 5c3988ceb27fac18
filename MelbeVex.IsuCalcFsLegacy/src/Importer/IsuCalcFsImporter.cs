/*
 * Imports competitor data from XML text: the text is parsed into a document,
 * ISegmentDataFromIsuCalcFs turns it into detached Competitor objects, and each one is matched
 * against stored competitors through this class's visitor overloads, which query NHibernate by
 * federation id. Each match receives the parsed planned elements, music and coach strings and is
 * updated. All competitors of one document share one session and one transaction, committed only
 * after every competitor has been handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using NHibernate;
using NHibernate.Criterion;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.IsuCalcFsLegacy.Importer
{
  public class IsuCalcFsImporter : IIsuCalcFsImporter, ICompetitorVisitor<IList<Competitor>, ISession>
  {
    /// <summary>
    /// Import dereferences both properties without checks, so both must be assigned before it is
    /// called.
    /// </summary>
    public ISegmentDataFromIsuCalcFs SegmentDataFromIsuCalcFs { get; set; }
    public ISessionManager SessionManager { get; set; }

    #region Implementation of ICompetitorVisitor<IList<Competitor>,ISession>

    /// <summary>
    /// Accept picks the overload by the competitor's runtime type, so FindCompetitors needs no type
    /// checks; each overload returns stored competitors of the same kind as the argument.
    /// </summary>
    public IList<Competitor> Visit(Couple couple, ISession session)
    {
      return FindCouples(couple, session);
    }

    public IList<Competitor> Visit(Single single, ISession session)
    {
      return FindSingles(single, session);
    }

    public IList<Competitor> Visit(Team team, ISession session)
    {
      throw new NotImplementedException();
    }

    public IList<Competitor> Visit(SynchronizedTeam synchronizedTeam, ISession session)
    {
      return FindSynchronizedTeam(synchronizedTeam, session);
    }

    #endregion

    #region IIsuCalcFsImporter Members

    public void Import(string xml)
    {
      var document = System.Xml.Linq.XDocument.Parse(xml);
      // Parse returns a lazily evaluated sequence, so the XML-to-competitor conversion runs inside
      // UpdateCompetitorInDatabase, while the transaction is open.
      var competitors = SegmentDataFromIsuCalcFs.Parse(document);
      UpdateCompetitorInDatabase(competitors);
    }

    #endregion

    /// <summary>
    /// Applies one parsed competitor to every stored competitor with matching federation ids; zero
    /// matches change nothing, and several matches each receive the same data.
    /// </summary>
    private void FindCompetitors(Competitor competitor, ISession session)
    {
      foreach (var visit in competitor.Accept(this, session))
      {
        int count;

        // The music group follows the stored competitor's categories, checked in the order
        // singles, pairs, ice dance; with none of these it stays at the enum default.
        Infrastructure.BasicComponents.MusicGroup musicGroup = default(Infrastructure.BasicComponents.MusicGroup);
        count = visit.EntriesInCategories.Count(x => x.Category.Type == Category.Types.Men || x.Category.Type == Category.Types.Ladies);
        if (count > 0)
        {
          // The checks stop at the first non-zero count, so a competitor entered in both a singles
          // and a pairs category gets Singles.
          musicGroup = Infrastructure.BasicComponents.MusicGroup.Singles;
        }
        else
        {
          count = visit.EntriesInCategories.Count(x => x.Category.Type == Category.Types.Pairs);
          if (count > 0)
          {
            musicGroup = Infrastructure.BasicComponents.MusicGroup.Pairs;
          }
          else
          {
            count = visit.EntriesInCategories.Count(x => x.Category.Type == Category.Types.IceDance);
            if (count > 0)
            {
              musicGroup = Infrastructure.BasicComponents.MusicGroup.IceDance;
            }
          }
        }

        // The stored lists are replaced by the parsed ones rather than merged.
        visit.PlannedElementsShort = competitor.PlannedElementsShort;
        visit.PlannedElementsFree = competitor.PlannedElementsFree;

        // Music is added, not replaced: existing entries stay, and each parsed entry creates a new
        // short or free entry with the group derived above. Any program type other than Short
        // counts as free.
        if (competitor.MusicCollection != null && competitor.MusicCollection.Count > 0)
        {
          if (visit.MusicCollection == null)
          {
            visit.MusicCollection = new HashSet<Music>();
          }
          foreach (var music in competitor.MusicCollection)
          {
            var newMusic = music.MusicProgramType == Music.ProgramType.Short
              ? visit.CreateShortMusic(musicGroup)
              : visit.CreateFreeMusic(musicGroup);
            newMusic.Title = music.Title;
            newMusic.Interpret = music.Interpret;

            if (music.Rhythms != null && music.Rhythms.Count > 0)
            {
              if (newMusic.Rhythms == null)
              {
                newMusic.Rhythms = new HashSet<Rhythm>();
              }
              foreach (var rythm in music.Rhythms)
              {
                // Rhythm objects are added by reference, so the new music shares them with the
                // parsed music.
                newMusic.Rhythms.Add(rythm);
              }
            }
          }
        }
        visit.CoachesString = competitor.CoachesString;
        visit.CoachesStringTv = competitor.CoachesStringTv;
        session.Update(visit);
      }
    }

    #region Einzelparameter

    /// <summary>
    /// A stored couple matches only when both the lady's and the man's federation ids equal the
    /// parsed ones; the two aliases let one Where clause refer to both joined people.
    /// </summary>
    private static IList<Competitor> FindCouples(Couple couple, ISession session)
    {
      Person ladyAlias = null;
      Person menAlias = null;
      return session.QueryOver<Couple>().
        JoinAlias(couple1 => couple1.Lady, () => ladyAlias).
        JoinAlias(couple1 => couple1.Man, () => menAlias).
        Where(() => ladyAlias.FederationId == couple.Lady.FederationId && menAlias.FederationId == couple.Man.FederationId).List<Competitor>().ToList();
    }

    /// <summary>
    /// Joins to the single's Person to compare federation ids; listing as Competitor gives every
    /// visitor path the same return type.
    /// </summary>
    private static IList<Competitor> FindSingles(Single single, ISession session)
    {
      return session.QueryOver<Single>().
        JoinQueryOver(single1 => single1.Person).
        Where(person => person.FederationId == single.Person.FederationId).List<Competitor>().ToList();
    }

    private static IList<Competitor> FindSynchronizedTeam(SynchronizedTeam synchronizedTeam, ISession session)
    {
      return session.QueryOver<SynchronizedTeam>().
        Where(team => team.FederationId == synchronizedTeam.FederationId).List<Competitor>().ToList();
    }

    #endregion

    private void UpdateCompetitorInDatabase(IEnumerable<Competitor> competitors)
    {
      // An exception escaping the loop skips Commit, so no competitor's update is committed.
      using (var session = SessionManager.GetSession())
      {
        using (var transaction = session.BeginTransaction())
        {
          foreach (var competitor in competitors)
          {
            FindCompetitors(competitor, session);
          }
          transaction.Commit();
        }
      }
    }
  }
}
