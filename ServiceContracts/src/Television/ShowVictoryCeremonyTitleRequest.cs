/*
 * Carries only a result system code and derives from no base class.
 */
namespace ServiceContracts.Television
{
    public class ShowVictoryCeremonyTitleRequest
    {
        public string ResultSystemCode { get; set; }
    }
}
