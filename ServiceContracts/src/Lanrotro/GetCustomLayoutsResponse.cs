/*
 * Response holding an endpoint path template and one layout item per segment; Items starts as an
 * empty list rather than null.
 */
using System.Collections.Generic;

namespace ServiceContracts.Lanrotro
{
    public class GetCustomLayoutsResponse : Response
    {
        public string EndpointPathTemplate { get; set; }

        public List<CustomLayoutImportItem> Items { get; set; } = new List<CustomLayoutImportItem>();
    }
}
