/*
 * Carries an application's name and its last assertion, both as strings.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
    public class ApplicationAvailabilityInfo
    {
        public string Name { get; set; }
        public string LastAssertion { get; set; }
    }
}
