/*
 * Derives from OdfDeserializer and only passes the logging handler to its constructor, adding no
 * behaviour of its own.
 */
using DradeZa.Feed.Extensions.Odf.Dalvatix.Implementation;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Deserializer
{
    public class DalvatixOdfDeserializer : OdfDeserializer
    {
        public DalvatixOdfDeserializer(ILoggingApplicationHandler loggingApplicationHandler)
            : base(loggingApplicationHandler)
        {}
    }
}
