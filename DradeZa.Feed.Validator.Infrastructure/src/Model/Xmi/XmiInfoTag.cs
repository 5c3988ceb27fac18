/*
 * A single name and value tag on a model element or attribute.
 */
using System.Xml.Schema;

namespace DradeZa.Feed.Validator.Infrastructure.Model.Xmi
{
    public class XmiInfoTag
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
