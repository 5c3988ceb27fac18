/*
 * Reads extended registration data from the EventEntry children of a registration XML node, where
 * each entry is identified by its Type, Code and Pos attributes and carries its text in Value.
 * Every public method asks one of two private lookups for entries of Type ER_EXTENDED and builds
 * an object from the values: a club, coach text, entry order, free and short music titles,
 * numbered planned element lists and rhythm sets. The list and set readers walk Pos upward from
 * "1" and stop at the first position their loop condition rejects, so numbering has to be
 * contiguous. The class holds no state, so its methods can be called in any order.
 */
using ServiceContracts.Athletes.PerformanceDetails;
using PlannedElement = ServiceContracts.Athletes.PerformanceDetails.PlannedElement;
using Rhythm = MelbeVex.Infrastructure.DomainModel.Performance.Rhythm;
using ServiceContracts.Settings;
using System;
using System.Linq;
using System.Xml.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.People.Importer
{
  public class ExtendedInformationImporter : IExtendedInformationImporter
  {
    #region methods

    public Club GetClub( XElement registeredEventNodes )
    {
        // The club is built when any of the three parts is present, so a club with only a short
        // name still comes back, with Name null. When all three are missing or empty, the result
        // is null rather than an empty club.
        string club = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "CLUB", "1" );
        string shortName = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "CLUB", "2" );
        string name2 = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "CLUB", "3" );
        if ( !string.IsNullOrEmpty( club ) || !string.IsNullOrEmpty( name2 ) || !string.IsNullOrEmpty( shortName ) )
        {
          return new Club()
          {
            Name = club,
            Name2 = name2,
            ShortName = shortName
          };
        }
        return null;
    }

    public string GetCoaches( XElement registeredEventNodes )
    {
      // This lookup matches on Code alone, so the first COACH entry wins whatever its Pos. The
      // result is null when there is no such entry.
      return GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "COACH" );
    }

    public int GetEntryOrder( XElement registeredEventNodes )
    {
      // A missing or non-numeric value gives 0, so this result cannot be told apart from an
      // explicit order of 0.
      if ( int.TryParse( GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "ENTRY_ORDER" ), out int res ) )
      return res;
      return 0;       
    }

    public Music GetMusicFree( XElement registeredEventNodes )
    {
      // A Music object is returned even when no entry exists, with Title left null. The free title
      // is read from MUSIC position 1 and the short title from position 2.
      var music = new Music()
      {
        Title = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "MUSIC", "1" )
      };

      return music;
    }

    public Music GetMusicShort( XElement registeredEventNodes )
    {
      var music = new Music()
      {
        Title = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "MUSIC", "2" )
      };

      return music;
    }

    public IList<PlannedElement> GetPlannedElementsFree( XElement registeredEventNodes, ElementGroupDto elementGroupDto )
    {
      var elements = new List<PlannedElement>();     
          
      var code = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "ELEMENT_CODE_FREE", "1" );
      var transition = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "TRANSITION_CODE_FREE", "1" );

      var pos = 1;

      // The loop goes on while either the element code or the transition exists at the current
      // position, so a position with only a transition yields an element whose UnitName is null.
      // It stops at the first full gap: with codes at 1 and 2, only a transition at 3 and nothing
      // at 4, three elements are returned and position 5 is never read.
      while ( code != null || transition != null )
      {
        // Every element gets the same elementGroupDto instance that was passed in.
        elements.Add( new PlannedElement()
        {
          UnitName = code,
          Transition = transition,
          ElementGroup = elementGroupDto
        } );

        pos++;
        code = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "ELEMENT_CODE_FREE", pos.ToString() );
        transition = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "TRANSITION_CODE_FREE", pos.ToString() );
      }

      return elements;
    }

    public IList<PlannedElement> GetPlannedElementsShort( XElement registeredEventNodes, ElementGroupDto elementGroupDto )
    {
      var elements = new List<PlannedElement>();

      var code = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "ELEMENT_CODE_SHORT", "1" );
      var transition = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "TRANSITION_CODE_SHORT", "1" );

      var pos = 1;

      // This is the same walk as the free list, reading the SHORT codes instead.
      while ( code != null || transition != null )
      {
        elements.Add( new PlannedElement()
        {
          UnitName = code,
          Transition = transition,
          ElementGroup = elementGroupDto
        } );

        pos++;
        code = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "ELEMENT_CODE_SHORT", pos.ToString() );
        transition = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "TRANSITION_CODE_SHORT", pos.ToString() );
      }

      return elements;
    }

    public ISet<Rhythm> GetRhythmsFree( XElement registeredEventNodes )
    {
      var rhythms = new HashSet<Rhythm>();

      var rType = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "RHYTHM_TYPE_FREE", "1" );
      var musical = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "RHYTHM_MUSICAL_FREE", "1" );

      var pos = 1;
      
      // Both the type and the musical value must exist at a position; otherwise reading stops
      // there, even if later positions are filled.
      while ( rType != null && musical != null )
      {
        // Type matching ignores case. A value that names no RhythmType is skipped, but the walk
        // still goes on to the next position.
        if ( Enum.TryParse( rType, true, out RhythmType result ) )
        {
          rhythms.Add( new Rhythm()
          {
            RhythmType = result,
            Musical = musical
          } );
        }

        pos++;
        rType = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "RHYTHM_TYPE_FREE", pos.ToString() );
        musical = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "RHYTHM_MUSICAL_FREE", pos.ToString() );
      }

      return rhythms;
    }

    public ISet<Rhythm> GetRhythmsShort( XElement registeredEventNodes )
    {
      var rhythms = new HashSet<Rhythm>();

      var rType = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "RHYTHM_TYPE_SHORT", "1" );
      var musical = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "RHYTHM_MUSICAL_SHORT", "1" );

      var pos = 1;

      // As with the free rhythms, a missing type or musical value at any position ends the walk.
      while ( rType != null && musical != null )
      {
        if ( Enum.TryParse( rType, true, out RhythmType result ) )
        {
          rhythms.Add( new Rhythm()
          {
            RhythmType = result,
            Musical = musical
          } );
        }

        pos++;
        rType = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "RHYTHM_TYPE_SHORT", pos.ToString() );
        musical = GetEventEntryValueByType( registeredEventNodes, "ER_EXTENDED", "RHYTHM_MUSICAL_SHORT", pos.ToString() );
      }

      return rhythms;
    }

    private static string GetEventEntryValueByType( XContainer registeredEventNodes, string type, string code, string pos )
    {
      // Entries missing any of Type, Pos, Code or Value are filtered out first. Then the first
      // entry whose Type, Code and Pos equal the arguments exactly, case included, is taken. A
      // null container or no match yields null, which the callers treat as absent.
      XElement node = registeredEventNodes?.Elements( "EventEntry" ).Where(
        x =>
          x.Attribute( "Type" )?.Value != null &&
          x.Attribute( "Pos" )?.Value != null &&
          x.Attribute( "Code" )?.Value != null &&
          x.Attribute( "Value" )?.Value != null ).FirstOrDefault(
        x =>
          string.Equals( x.Attribute( "Type" )?.Value, type ) &&
          string.Equals( x.Attribute( "Code" )?.Value, code ) &&
          string.Equals( x.Attribute( "Pos" )?.Value, pos ) );

      return node?.Attribute("Value")?.Value;
    }

    private static string GetEventEntryValueByType( XContainer registeredEventNodes, string type, string code )
    {
      // This overload neither checks nor requires Pos, so it returns the first entry in document
      // order whose Type and Code match.
      XElement node = registeredEventNodes?.Elements( "EventEntry" ).Where(
        x =>
          x.Attribute( "Type" )?.Value != null &&
          x.Attribute( "Code" )?.Value != null &&
          x.Attribute( "Value" )?.Value != null ).FirstOrDefault(
        x =>
          string.Equals( x.Attribute( "Type" )?.Value, type ) &&
          string.Equals( x.Attribute( "Code" )?.Value, code ) );

      return node?.Attribute( "Value" )?.Value;
    }

    #endregion methods
  }
}
