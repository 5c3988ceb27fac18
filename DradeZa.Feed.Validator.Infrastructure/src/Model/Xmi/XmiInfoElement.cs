/*
 * One model element with its name, type, tags and attributes; TagInfos reads its name, tags and
 * attributes.
 */
using System.Collections.Generic;

namespace DradeZa.Feed.Validator.Infrastructure.Model.Xmi
{
    public class XmiInfoElement
    {
        public string Name { get; set; }

        public List<XmiInfoTag> Tags { get; set; }

        public List<XmiInfoAttribute> Attributes { get; set; }

        public string Type { get; set; }
    }
}
