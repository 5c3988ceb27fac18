/*
 * Records one URL's check result: a boolean status, response time, and total versus successful
 * request counts, none computed here.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
    public class WebsiteConnectivityInfo
    {
        public string Url { get; set; }
        public bool Status { get; set; }
        public float ResponseTime { get; set; }
        public int TotalRequests { get; set; }
        public int SuccessRequests { get; set; }
    }
}
