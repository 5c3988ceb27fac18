/*
 * Converts federation ids to and from ISUFS form: AddIsuFs uppercases and, when ISUFS is absent,
 * prefixes it to the id zero-padded to eight characters ('123' becomes ISUFS0000000123);
 * RemoveIsuFs reverses this. Null or empty gives empty.
 */
namespace MelbeVex.Infrastructure.Common;

public static class IsuFormatExtension
{
    private const string ISU_PREFIX = "ISUFS";

    public static string AddIsuFs(this string federationId)
    {
        if (string.IsNullOrEmpty(federationId))
        {
            return string.Empty;
        }

        var isuId = federationId.ToUpper();

        if (!isuId.Contains(ISU_PREFIX))
        {
            isuId = ISU_PREFIX + isuId.PadLeft(8, '0');
        }

        return isuId;
    }

    public static string RemoveIsuFs(this string federationId)
    {
        if (string.IsNullOrEmpty(federationId))
        {
            return string.Empty;
        }

        return federationId.ToUpper().Replace(ISU_PREFIX, string.Empty).TrimStart('0');
    }
}
