/*
 * Returns one serial connection setting together with a list of port names.
 */
using System.Collections.Generic;

namespace ServiceContracts.Led
{
    public class ComConnectionResponse
    {
        public ComConnectionInformation Connection { get; set; }
        public virtual IList<string> PortNames { get; set; }
    }
}
