/*
 * Paged result: a list of message headers plus separate page count and message count integers.
 */
using ServiceContracts.Odf.Models;
using System.Collections.Generic;

namespace ServiceContracts.Odf
{
    public class GetOdfMessageResponse : Response
    {
        public int PageCount { get; set; }

        public int MessageCount { get; set; }

        public IList<OdfMessageHeader> Messages { get; set; }
    }
}
