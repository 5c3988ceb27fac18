/*
 * Labels a Binary message as its four ids joined by hyphens, then a colon and the
 * BinaryPayloadTypeKind name of PayloadType.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BinaryInfo : IAdditionalInfo<DradeZa.Feed.ServiceContract.Binary>
    {
        public BinaryInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(DradeZa.Feed.ServiceContract.Binary message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.CodeId + "-" + message.SubcodeId + "-" + message.TypeId + "-" + message.SubtypeId + ": " + System.Enum.GetName(typeof(BinaryPayloadTypeKind), message.PayloadType);
            // Ids 1, 2, 3 and 4 with payload name P give "1-2-3-4: P"; an undefined PayloadType
            // value leaves "1-2-3-4: ".
            return displayName;
        }

    }
}
