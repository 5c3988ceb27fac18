/*
 * Strips XML namespaces from a document in place and returns the same instance. It moves every
 * element and attribute into the empty namespace, drops namespace declarations, and then removes a
 * root schemaLocation attribute.
 */
using System.Linq;
using System.Xml.Linq;

namespace MelbeVex.Infrastructure.DtoConverter
{
    public static class XmlExtension
    {
        public static XDocument RemoveNamespace(this XDocument xDocument)
        {
            // A document without a root is returned untouched.
            if (xDocument.Root == null)
            {
                return xDocument;
            }

            foreach (var element in xDocument.Root.DescendantsAndSelf())
            {
                if (element.Name.Namespace != XNamespace.None)
                {
                    element.Name = XNamespace.None.GetName(element.Name.LocalName);
                }

                if (element.Attributes().Any(a => a.IsNamespaceDeclaration || a.Name.Namespace != XNamespace.None))
                {
                    // Projecting a declaration to null drops it, because ReplaceAttributes skips
                    // null items; other namespaced attributes are rebuilt with the same local name
                    // and value.
                    element.ReplaceAttributes(
                                                element.Attributes().Select(a =>
                                                                    a.IsNamespaceDeclaration ? null :
                                                                    a.Name.Namespace != XNamespace.None ? new XAttribute(XNamespace.None.GetName(a.Name.LocalName), a.Value) : a)
                                             );
                }
            }

            // This runs after the renaming loop, so a schemaLocation that was namespaced is now
            // found by its bare local name.
            xDocument.Root.Attribute("schemaLocation")?.Remove();

            return xDocument;
        }
    }
}
