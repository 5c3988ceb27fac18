/*
 * Each new instance sets the inherited GeneralOdfMappingAssembly to the assembly that contains
 * this class.
 */
using System.Reflection;
using DradeZa.Feed.DataImport.ServiceContract.Definitions;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Definitions
{
    public class DalvatixImporterConfiguration : ImporterConfiguration
    {
        public DalvatixImporterConfiguration()
        {
            GeneralOdfMappingAssembly = typeof(DalvatixImporterConfiguration).Assembly;
        }
    }
}
