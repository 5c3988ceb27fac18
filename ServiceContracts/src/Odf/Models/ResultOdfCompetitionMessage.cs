/*
 * Success flag plus result text for one competition message.
 */
namespace ServiceContracts.Odf.Models
{
    public class ResultOdfCompetitionMessage
    {
        public bool Successful { get; set; }

        public string ResultMessage { get; set; }
    }
}
