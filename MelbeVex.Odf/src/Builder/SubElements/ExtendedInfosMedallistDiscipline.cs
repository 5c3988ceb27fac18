/*
 * Builds the extended-info block for discipline medallist messages, holding only the sport
 * description, which is requested without a category.
 */
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
	[OdfMessageType(documentTypeType.DT_MEDALLISTS_DISCIPLINE)]
	public class ExtendedInfosMedallistDiscipline : IExtendedInfos
	{
		private readonly ISportDescription _sportDescription;

		public ExtendedInfosMedallistDiscipline(ISportDescription sportDescription)
		{
			_sportDescription = sportDescription;
		}

		public extendedInfosType GetExtendedInfos()
		{
			return new extendedInfosType
			{
				SportDescription = _sportDescription.GetSportDescription()
			};
		}
	}
}
