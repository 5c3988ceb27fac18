/*
 * Computes a competition message from parameters and returns a result message.
 */
using ServiceContracts.Odf.Models;

namespace MelbeVex.Odf.OdfHandling.CompetitionMessages
{
	public interface IOdfCompetitionMessageCreator
	{
		ResultOdfCompetitionMessage Compute(OdfMessageParameter odfMessageParameter);
	}
}
