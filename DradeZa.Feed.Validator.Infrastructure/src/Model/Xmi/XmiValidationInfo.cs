/*
 * Exposes XMI element and connector lists backed by static fields; Elements reads the static field
 * on each access, while Connectors copies its reference once when an instance is created.
 */
using System.Collections.Generic;

namespace DradeZa.Feed.Validator.Infrastructure.Model.Xmi
{
    public class XmiValidationInfo
    {
        private static List<XmiInfoElement> _elements;
        private static List<XmiInfoConnector> _connectors;
        
        public List<XmiInfoElement> Elements => _elements;
        public List<XmiInfoConnector> Connectors = _connectors;
    }
}
