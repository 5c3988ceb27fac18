/*
 * Creates a CpDocument with its basic sections for a given code string.
 */
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.Interface
{
    public interface IBasicSectionCreator
    {
        CpDocument CreateCpDocumentandBasicSections(string orisCode);
    }
}
