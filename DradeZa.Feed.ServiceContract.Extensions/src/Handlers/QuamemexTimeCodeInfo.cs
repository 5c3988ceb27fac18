/*
 * Formats a QuamemexTimeCode as its vendor key and vendor time code joined by ': '. It uses only
 * fields of the message, with no lookups, and a null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class QuamemexTimeCodeInfo : IAdditionalInfo<QuamemexTimeCode>
    {
        private readonly IAdditionalInfoRepository _repository;

        public QuamemexTimeCodeInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(QuamemexTimeCode message)
        {
            if (message == null)
            {
                return null;
            }
            // Null fields render as empty text, so a missing key with code C gives ": C".
            var value = $"{message.VendorKey}: {message.VendorTimeCode}";

            return value;
        }
    }
}
