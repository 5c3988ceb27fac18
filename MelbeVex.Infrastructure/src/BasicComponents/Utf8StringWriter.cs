/*
 * Reports UTF-8 instead of StringWriter's UTF-16, so XML written through it declares utf-8.
 */
using System.IO;
using System.Text;

namespace MelbeVex.Infrastructure.BasicComponents
{
    public class Utf8StringWriter : StringWriter
    {
        public override Encoding Encoding => Encoding.UTF8;
    }
}
