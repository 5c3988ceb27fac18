using System.Runtime.Serialization;

namespace MelbeVex.Infrastructure.DomainModel.Athletes
{
    /// <summary>
    /// Holds all related Information for a Nation (also Free State)
    /// </summary>
    [DataContract(IsReference=true)]
    public class Nation
    {
        #region Properties

        /// <summary>Long Name of the Nation</summary>
        public virtual string LongName { get; set; }

        /// <summary>Unique Code of the Nation</summary>
        public virtual string NocCode { get; set; }

        /// <summary>Sort Code of the Nation</summary>
        public virtual string SortCode { get; set; }

        #endregion Properties
    }
}
