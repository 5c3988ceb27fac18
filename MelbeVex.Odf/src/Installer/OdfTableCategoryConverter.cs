/*
 * Turns an OdfTableCategory into the schema document type for the AutoMapper profile.
 */
using System;
using AutoMapper;
using MelbeVex.Odf.Schema;
using ServiceContracts.Odf.Models;

namespace MelbeVex.Odf.Installer;

public class OdfTableCategoryConverter : ITypeConverter<OdfTableCategory, documentTypeType>
{
    public documentTypeType Convert(OdfTableCategory source, documentTypeType destination, ResolutionContext context)
    {
        // Ranking and the entry list (OdfHub.SendEntryList) are mapped explicitly; every other
        // value goes by name.
        if (source == OdfTableCategory.FinalRanking)
        {
            return documentTypeType.DT_RANKING;
        }

        if (source == OdfTableCategory.DtStartlist)
        {
            return documentTypeType.DT_ENTRIES;
        }

        // For example, a member named Foo becomes DT_FOO; if documentTypeType has no such member,
        // Enum.Parse throws ArgumentException.
        string type = "DT_" + source.ToString().ToUpper();
        return (documentTypeType)Enum.Parse(typeof(documentTypeType), type);
    }
}
