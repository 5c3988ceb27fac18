/*
 * WCF service contract with one operation that takes no arguments and returns nothing.
 */
using System.ServiceModel;

namespace ServiceContracts.Publisher
{
    [ServiceContract]
    public interface IPublisher
    {
        [OperationContract]
        void PublishNewTotalScore();
    }
}
