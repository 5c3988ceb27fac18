/*
 * Network endpoint given as an address and a port, both strings.
 */
namespace ServiceContracts.ExpertLegacy
{
    public class ClientConnectionInformation
    {
        public virtual string Address { get; set; }
        public virtual string Port { get; set; }
    }
}
