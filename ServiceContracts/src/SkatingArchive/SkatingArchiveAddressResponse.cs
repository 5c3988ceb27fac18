/*
 * Response carrying a single address string on top of the base response.
 */
namespace ServiceContracts.SkatingArchive
{
    public class SkatingArchiveAddressResponse : Response
    {
        public string SkatingArchiveAddress { get; set; }
    }
}
