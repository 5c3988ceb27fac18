/*
 * Wraps one ResultOdfCompetitionMessage, which holds a success flag and result text.
 */
using ServiceContracts.Odf.Models;

namespace ServiceContracts.Odf
{
    public class CreateCompetitionOdfResponse
    {
        public ResultOdfCompetitionMessage ResultOdfCompetitionMessage { get; set; }
    }
}
