/*
 * Builds the extended-info block for cumulative result, ranking and medallist messages of a
 * segment. The sport description of the category is always included. The venue description is left
 * out for ranking messages. Only cumulative results carry a progress entry that names the given
 * segment, coded at segment level, as the last unit. ResultSystemCode must be set before
 * GetExtendedInfos is called.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;
using System;

namespace MelbeVex.Odf.Builder.SubElements
{
	[OdfMessageType(documentTypeType.DT_CUMULATIVE_RESULT, documentTypeType.DT_RANKING, documentTypeType.DT_MEDALLISTS)]
	public class ExtendedInfosCumulativeResult : IExtendedInfos
	{
		private readonly OdfMessageParameter         _odfMessageParameter;
		private readonly Segment                     _segment;
		private readonly ISportDescription           _sportDescription;
		private readonly IVenueDescription           _venueDescription;
		public           IResultSystemCode ResultSystemCode { get; set; }

		public ExtendedInfosCumulativeResult(Segment segment, OdfMessageParameter odfMessageParameter, IVenueDescription venueDescription, ISportDescription sportDescription)
		{
			_segment = segment;
			_odfMessageParameter = odfMessageParameter;
			_venueDescription = venueDescription;
			_sportDescription = sportDescription;
		}

		public extendedInfosType GetExtendedInfos()
		{
			var extendedInfosType = new extendedInfosType
			{
				SportDescription = _sportDescription.GetSportDescription(_segment.ParentCategory)
			};

			// Ranking messages carry no venue; the other two message types get the venue of the
			// segment's event.
			if (_odfMessageParameter.MessageType != documentTypeType.DT_RANKING)
			{
				extendedInfosType.VenueDescription = _venueDescription.GetVenueDescription(_segment.ParentCategory.ParentEvent);
			}

			if (_odfMessageParameter.MessageType == documentTypeType.DT_CUMULATIVE_RESULT)
			{
				extendedInfosType.Progress = new progressDataType
				{
					LastUnit = ResultSystemCode.GetFrom(_segment, Level.Segment)
				};
			}

			return extendedInfosType;
		}
	}
}
