/*
 * Labels a BaseXOfY as "X of Y (status)", the status being the BaseXOfYStatusKind name of Status.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseXofYInfo : IAdditionalInfo<BaseXOfY>
    {
        public BaseXofYInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BaseXOfY message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = string.Format("{0} of {1} ({2})", message.X, message.Y, System.Enum.GetName(typeof(BaseXOfYStatusKind), message.Status));
            // X 3 and Y 5 give "3 of 5 (S)" for status name S; a Status with no enum name leaves
            // empty parentheses.
            return displayName;
        }

    }
}
