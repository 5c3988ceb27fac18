/*
 * Repeats the request's couple identifier and adds a list of participation strings.
 */
using System.Collections.Generic;

namespace ServiceContracts.Athletes.Couples
{
    public class DeleteCoupleResponse : DeleteCoupleRequest
    {
        public IList<string> Participations { get; set; }
    }
}
