/*
 * Provides shared helpers for importers. It turns accreditation XML nodes into accreditation
 * entities or DTOs, mapping status codes to AccreditationStatus. It finds an accreditation node by
 * its Order attribute. It also builds category information for single or couple entries from a
 * result system code. The category helpers rely on the converter and setup manager, and the DTO
 * helpers rely on the mapper, all supplied through properties that must be set before use.
 */
using System.Xml.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.DomainModel.Competition;
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Accreditation;

namespace MelbeVex.People.Importer
{
  public class FromInitialDownloadBase
  {
    /// <summary>
    /// Wraps one accreditation, read from the node's Code, Status and MainFunctionId attributes, in
    /// a single-item list. The node itself must not be null, because its attributes are read
    /// without a null check. Missing attributes give null ids and status Active.
    /// </summary>
    protected static List<Accreditation> CreateAccreditation( XElement xElement )
    {
      return new List<Accreditation>
      {
        new Accreditation
        {
          AccreditationId = xElement.Attribute( "Code" )?.Value,
          AccreditationStatus = GetAccreditationStatus( xElement.Attribute( "Status" )?.Value ),
          MainFunctionId = xElement.Attribute( "MainFunctionId" )?.Value
        }
      };
    }

    protected List<AccreditationDto> CreateAccreditationDto( XElement xElement )
    {
      return new List<AccreditationDto>
      {
        new AccreditationDto
        {
          // Unlike CreateAccreditation, a null node is tolerated here and gives a DTO with null
          // ids. The status is parsed by GetAccreditationStatus and converted to its DTO enum
          // through Mapper.
          AccreditationId = xElement?.Attribute( "Code" )?.Value,
          AccreditationStatus = Mapper.Map<AccreditationStatusDto>(GetAccreditationStatus(xElement?.Attribute( "Status" )?.Value)),
          MainFunctionId = xElement?.Attribute( "MainFunctionId" )?.Value
        }
      };
    }

    protected XElement GetAccreditation( XContainer compositionNode, string order )
    {
      if ( compositionNode == null )
      {
        return null;
      }

      // Children without an Order attribute evaluate to false and are skipped. The match is exact
      // and case-sensitive, and the first match in document order wins; the result is null when
      // nothing matches.
      return compositionNode.Elements().FirstOrDefault( element => element.Attribute( "Order" )?.Value.Equals( order ) ?? false );
    }

    protected ImportInformationBase GetCoupleCategoryInformation(CompetitionEvent competitionEvent, string rsc)
    {
      var information = new ImportInformationBase();

      var catType = ResultSystemCodeConverter.ConvertToCategoryType( rsc );

      // Only pairs, ice dance, US couples and US teams get through. Any other type, or a code the
      // converter maps to null, returns the empty object with no category set.
      if ( catType is not (Types.Pairs or Types.IceDance or Types.UsCouples or Types.UsTeams) )
        return information;

      var catLevel = ResultSystemCodeConverter.ConvertToCategoryLevel( rsc );
      var codeIndex = ResultSystemCodeConverter.GetCategoryCodeIndex( rsc );
      var customLevel = GetCustomLevelName( competitionEvent, rsc );

      information = new ImportInformationBase
      {
        CategoryType = catType.Value,
        CategoryLevel = catLevel,
        CodeIndex = codeIndex,
        CustomLevelName = customLevel
      };
      return information;
    }

    protected string GetCustomLevelName( CompetitionEvent competitionEvent, string resultSystemCode )
    {
      // The result is null when the setup manager finds no custom level for the code.
      return SetupManager.GetCustomLevel( competitionEvent, resultSystemCode )?.Name;
    }

    protected PersonDto GetPersonWithAccreditation( XElement xElement )
    {
      return new PersonDto
      {
        Accreditations = CreateAccreditationDto( xElement )
      };
    }

    protected ImportInformationBase GetSingleCategoryInformation(CompetitionEvent competitionEvent, string rsc)
    {
      var information = new ImportInformationBase();

      var catType = ResultSystemCodeConverter.ConvertToCategoryType( rsc );

      // Only men, ladies, solo ice dance and US singles count as single categories. Any other
      // code gives an empty information object.
      if ( catType is not (Types.Men or Types.Ladies or Types.SoloIceDance or Types.UsSingles) )
        return information;

      var catLevel = ResultSystemCodeConverter.ConvertToCategoryLevel( rsc );
      var codeIndex = ResultSystemCodeConverter.GetCategoryCodeIndex( rsc );
      var customLevel = GetCustomLevelName( competitionEvent, rsc );

      information = new ImportInformationBase
      {
        CategoryType = catType.Value,
        CategoryLevel = catLevel,
        CodeIndex = codeIndex,
        CustomLevelName = customLevel
      };
      return information;
    }

    private static AccreditationStatus GetAccreditationStatus( string status )
    {
      // Matching ignores case. Null or unknown codes fall through to Active (the statuses have no
      // undefined value).
      switch ( status?.ToUpper() )
      {
        case "CANCEL": return AccreditationStatus.Canceled;
        case "NPR": return AccreditationStatus.NotParticipating;
        case "HIS": return AccreditationStatus.Historical;
        case "ENT": return AccreditationStatus.Entered;
        case "CNF": return AccreditationStatus.Confirmed;
        case "LGL": return AccreditationStatus.LongList;
        case "LAR": return AccreditationStatus.EligibleForLar;
        default:
          return AccreditationStatus.Active;
      }
    }

    #region Properties

    /// <summary>
    /// These collaborators are assigned from outside and are never checked for null. The category
    /// helpers need ResultSystemCodeConverter and SetupManager, and CreateAccreditationDto needs
    /// Mapper.
    /// </summary>
    public IExtendedInformationImporter ExtendedInformationImporter { get; set; }

    public IMapper Mapper { get; set; }

    public IResultSystemCodeConverter ResultSystemCodeConverter { get; set; }

    public ISetupManager SetupManager { get; set; }

    #endregion Properties
  }
}
