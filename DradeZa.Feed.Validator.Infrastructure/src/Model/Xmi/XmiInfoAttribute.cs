/*
 * One attribute of a model element. A Type equal to another element's name links the attribute to
 * that element in the tag tree.
 */
using System.Collections.Generic;

namespace DradeZa.Feed.Validator.Infrastructure.Model.Xmi
{
    public class XmiInfoAttribute
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public List<XmiInfoTag> Tags { get; set; }
    }
}
