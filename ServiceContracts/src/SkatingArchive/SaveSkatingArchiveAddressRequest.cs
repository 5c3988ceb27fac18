/*
 * Request carrying a single address string on top of the base request.
 */
namespace ServiceContracts.SkatingArchive
{
    public class SaveSkatingArchiveAddressRequest : Request
    {
        public string SaveSkatingArchiveAddress { get; set; }
    }
}
