namespace DradeZa.Feed.ServiceContract.Extensions
{
    /// <summary>
    /// Provides values describing the resources of the service contract.
    /// </summary>
    public static class ServiceContractExtensions
    {
        /// <summary>
        /// The name of the embedded xmi model resource.
        /// This must have same case as the xmi file.
        /// </summary>
        public static string XmiRessourceName => $"DradeZa.Feed.ServiceContract.DradeZa_Feed_ServiceContract.xmi";


    }
}
