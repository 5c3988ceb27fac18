/*
 * Returns a name and its Noc value as two strings.
 */
namespace ServiceContracts.RunPerformance
{
    public class ShowNameResponse
    {
        public string Name { get; set; }
        public string Noc { get; set; }
    }
}
