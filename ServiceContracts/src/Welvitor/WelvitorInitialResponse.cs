/*
 * Response carrying one flag, IsWelvitorWritten.
 */
namespace ServiceContracts.Welvitor
{
    public class WelvitorInitialResponse
    {
        public bool IsWelvitorWritten { get; set; }
    }
}
