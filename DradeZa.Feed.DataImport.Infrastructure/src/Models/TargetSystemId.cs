/*
 * Lists target systems; All takes zero, so it is also this enum's default value.
 */
using System.ComponentModel;

namespace DradeZa.Feed.DataImport.Infrastructure.Models
{
    public enum TargetSystemId
    {
        [Description("All")]
        All = 0,

        [Description("Pscb")]
        Pscb = 1,

        [Description("Tv")]
        Tv = 2,
        
        [Description("Mis")] 
        Mis = 3
    }
}
