/*
 * Loads CP documents in two ways: from CP text into a CpDocument, or from a file path into a
 * CPDocument.Next.Document. Both return null on failure after logging the exception through
 * LoggerWrapper. That property must therefore be assigned before either method can fail.
 */
using CPDocument.Next.Operations;
using MelbeVex.Infrastructure.Common;
using DradeZa.CpUtility;
using System;
using System.IO;
using System.Text;

namespace MelbeVex.Print.ReportDocument;

public class CpDocumentLoader : ICpDocumentLoader
{
    public ILoggingWrapper LoggerWrapper { get; set; }

    /// <summary>
    /// Despite the name, takes the CP content as a string. It is turned into UTF-8 bytes and read
    /// back with a UTF-8 encoding. Missing columns are ignored rather than treated as errors.
    /// </summary>
    public CpDocument CpDocumentFromByteArray(string cp)
    {
        var cpSerializer = new CpSerializer<CpDocument>(ignoreMissingColumns: true);

        try
        {
            using var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(cp));
            return cpSerializer.Deserialize(memoryStream, new UTF8Encoding(encoderShouldEmitUTF8Identifier: true));
        }
        catch (Exception ex)
        {
            LoggerWrapper.Error(ex, "CP byte array not loaded");
            return null;
        }
    }

    public CPDocument.Next.Document CpDocumentFromFile(string path)
    {
        // A nonexistent path returns null without logging, unlike a load that throws.
        if (!File.Exists(path))
        {
            return null;
        }

        try
        {
            // Encoding.Default is UTF-8 on .NET Core and later, but the system ANSI code page on
            // .NET Framework.
            return DocumentLoader.Load(path, Encoding.Default);
        }
        catch (Exception ex)
        {
            LoggerWrapper.Error(ex, $"CP file {path} not loaded");
            return null;
        }
    }
}
