/*
 * Turns an XML document into detached Competitor objects. Parse reads the category type from the
 * root's Category element and stores it in CategoryType. It then lazily maps each Participant of
 * the first Segments_List into a Single or Couple carrying federation ids, short and free planned
 * elements, short and free music titles and coach names. Because the mapping is deferred,
 * CreateCompetitorFrom reads CategoryType only when the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DtoConverter;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.IsuCalcFsLegacy.Importer
{
  public interface ISegmentDataFromIsuCalcFs
  {
    IEnumerable<Competitor> Parse(XDocument document);
  }

  public class SegmentDataFromIsuCalcFs : ISegmentDataFromIsuCalcFs
  {
    /// <summary>
    /// Written by Parse and read during enumeration, so a second Parse before an earlier result is
    /// enumerated changes what that result produces.
    /// </summary>
    public Category.Types CategoryType { get; set; }

    #region ISegmentDataFromIsuCalcFs Members

    public IEnumerable<Competitor> Parse(XDocument document)
    {
      var category = document.Root?.Element("Category");
      CategoryType = GetCategoryType(category);
      // Only the first Segments_List is read. With no Category, no Segments_List or no matching
      // participants the result is empty, never null.
      var segment = category?.Elements("Segments_List").ElementAtOrDefault(0);
      return segment?.XPathSelectElements("Segment/Participants_List/Participant").Select(
        participant => CreateCompetitorFrom(participant, CategoryType)) ??
             new List<Competitor>();
    }

    #endregion

    /// <summary>
    /// Gender "F" or "W" (any case) fills Lady, "M" fills Man, and any other value is ignored. A
    /// later person of the same gender overwrites an earlier one, and without Team_Members both
    /// partners stay unset.
    /// </summary>
    private static Couple CoupleData(XContainer competitorNode)
    {
      var couple = new Couple();
      var teamMembersNode = competitorNode.Element("Team_Members");
      if (teamMembersNode == null)
      {
        return couple;
      }
      foreach (var personNode in teamMembersNode.Elements("Person"))
      {
        var genderAttribute = personNode.Attribute("PCT_GENDER")?.Value;
        var fedIdAttribute = personNode.Attribute("PCT_FEDID")?.Value;
        var person = new Person { FederationId = fedIdAttribute };
        if (genderAttribute != null && genderAttribute.ToUpper().Equals("F"))
        {
          couple.Lady = person;
        }
        else if (genderAttribute != null && genderAttribute.ToUpper().Equals("W"))
        {
          couple.Lady = person;
        }
        else if (genderAttribute != null && genderAttribute.ToUpper().Equals("M"))
        {
          couple.Man = person;
        }
      }

      return couple;
    }

    private Competitor CreateCompetitorFrom(XElement participantNodes, Category.Types categoryType)
    {
      var competitorNodes = participantNodes.Element("Person_Couple_Team");
      var competitorType = competitorNodes?.Attribute("PCT_TYPE")?.Value;
      if (competitorType != null && competitorType.ToUpper().Equals("TEA"))
      {
        throw new NotImplementedException("Team");
      }

      // Any PCT_TYPE other than "COU", including a missing one, yields a Single.
      Competitor competitor = competitorType != null && competitorType.ToUpper().Equals("COU")
        ? CoupleData(competitorNodes)
        : SingleData(competitorNodes);

      // Short elements come from the PEL_1NAE attributes and free ones from PEL_2NAE, each tagged
      // with the element group for the category.
      var elementGroupShort = AutoMapperExtensions.GetElementGroupShort(CategoryType);
      var shortPlannedElements = GetPlannedElements(participantNodes, "PEL_1NAE", elementGroupShort);
      competitor.CreateShortPlannedElements(elementGroupShort, shortPlannedElements);
      var elementGroupFree = AutoMapperExtensions.GetElementGroupFree(CategoryType);
      var freePlannedElements = GetPlannedElements(participantNodes, "PEL_2NAE", elementGroupFree);
      competitor.CreateFreePlannedElements(elementGroupFree, freePlannedElements);

      // Both music entries are created even when the title attributes are absent, leaving their
      // titles null.
      var musicGroup = AutoMapperExtensions.GetMusicGroupFromCategoryType(categoryType);
      var shortMusicTitle = GetShortMusicTitle(competitorNodes);
      var shortMusic = competitor.CreateShortMusic(musicGroup);
      shortMusic.Title = shortMusicTitle;

      var freeMusicTitle = GetFreeMusicTitle(competitorNodes);
      var freeMusic = competitor.CreateFreeMusic(musicGroup);
      freeMusic.Title = freeMusicTitle;

      // The same PCT_COANAM value feeds both coach strings.
      competitor.CoachesString = competitorNodes?.Attribute("PCT_COANAM")?.Value;
      competitor.CoachesStringTv = competitorNodes?.Attribute("PCT_COANAM")?.Value;

      return competitor;
    }

    private static Category.Types GetCategoryType(XElement categoryNode)
    {
      var type = categoryNode?.Attribute("CAT_TYPE")?.Value;
      var gender = categoryNode?.Attribute("CAT_GENDER")?.Value;

      // CAT_TYPE decides ice dance ("D") and pairs ("P") first; only otherwise does CAT_GENDER matter,
      // and anything but "M", including missing, gives Female.
      if (type != null && type.ToUpper().Equals("D"))
      {
        return Category.Types.IceDance;
      }
      if (type != null && type.ToUpper().Equals("P"))
      {
        return Category.Types.Pairs;
      }
      if (gender != null && gender.ToUpper().Equals("M"))
      {
        return Category.Types.Men;
      }
      return Category.Types.Ladies;
    }

    private static string GetFreeMusicTitle(XElement competitorNode)
    {
      return competitorNode?.Attribute("PCT_FSMNAM")?.Value;
    }

    /// <summary>
    /// Collects planned elements numbered from 01 upward for one program. For attributeName
    /// "PEL_1NAE" and index 3 it looks up PEL_1NAE03 and its transition PEL_1TRA03. A missing
    /// element number is skipped, and a missing transition leaves Transition null.
    /// </summary>
    private static IList<PlannedElement> GetPlannedElements(XContainer participantNode,
      string attributeName, Infrastructure.BasicComponents.ElementGroup elementGroup)
    {
      var list = new List<PlannedElement>();
      var plannedElementNode = participantNode?.Element("PlannedElements");
      var elementsAttributes = plannedElementNode?.Attributes().Where(
        attribute => attribute.Name.LocalName.ToUpper().Contains("PEL_")
                    && attribute.Name.LocalName.ToUpper().Contains("NAE"));
      // Without a PlannedElements node the list is empty.
      if (elementsAttributes == null)
      {
        return list;
      }
      var transitionsAttributes = plannedElementNode.Attributes().Where(
        attribute => attribute.Name.LocalName.ToUpper().Contains("PEL_")
                    && attribute.Name.LocalName.ToUpper().Contains("TRA"));
      var elements = elementsAttributes as IList<XAttribute> ?? elementsAttributes.ToList();
      var transitions = transitionsAttributes as IList<XAttribute> ?? transitionsAttributes.ToList();
      // The bound counts every attribute containing both PEL_ and NAE, short and free together: 7
      // short plus 12 free gives indexes 01 to 19 for each program.
      for (var index = 1; index <= elements.Count; index++)
      {
        var paddedIndex = index.ToString().PadLeft(2, '0');

        var element = elements.
          FirstOrDefault(attribute => attribute.Name.LocalName.Equals(attributeName + paddedIndex));
        var transition = transitions.FirstOrDefault(
          attribute => attribute.Name.LocalName.Equals(attributeName.Replace("NAE", "TRA") + paddedIndex));
        if (element != null)
        {
          list.Add(new PlannedElement
          {
            UnitName = element.Value,
            Transition = transition?.Value,
            ElementGroup = elementGroup
          });
        }
      }

      return list;
    }

    private static string GetShortMusicTitle(XElement competitorNode)
    {
      return competitorNode?.Attribute("PCT_SPMNAM")?.Value;
    }

    /// <summary>
    /// Only the federation id is read; a missing node or attribute gives a person with a null id.
    /// </summary>
    private static Single SingleData(XElement competitorNode)
    {
      return new Single { Person = new Person { FederationId = competitorNode?.Attribute("PCT_FEDID")?.Value } };
    }
  }
}
