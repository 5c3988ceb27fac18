/*
 * Declares static fields shared by every XmiValidationInfo instance: a string and a list each for
 * elements and for connectors.
 */
using System.Collections.Generic;
 
namespace DradeZa.Feed.Validator.Infrastructure.Model.Xmi
{
    public partial class XmiValidationInfo
    {
        private static string _elementJson;
        private static List<XmiInfoElement> _elements;
        private static string _connectorsJson;
        private static List<XmiInfoConnector> _connectors;
    }
}
