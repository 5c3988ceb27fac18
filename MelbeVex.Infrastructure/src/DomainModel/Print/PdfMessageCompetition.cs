/*
 * PdfMessage bound to a competition. The constructor keeps only the event's CompetitionSetting and
 * Id rather than the event itself, so competitionEvent must not be null.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Print
{
	public class PdfMessageCompetition : PdfMessage
	{
		public virtual CompetitionSetting CompetitionSetting { get; set; }

		public virtual int CompetitionEventId { get; set; }

		public PdfMessageCompetition()
		{
		}

		public PdfMessageCompetition(string orisCode, bool publishedState, int version, int correction,
			CompetitionEvent competitionEvent, string pdf) : base(orisCode, publishedState, version, correction, pdf)
		{
			CompetitionSetting = competitionEvent.CompetitionSetting;
			CompetitionEventId = competitionEvent.Id;
		}
	}
}
