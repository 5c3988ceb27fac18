/*
 * Writes a Document back out as CP text: the header sections, then the Definition section, then
 * each name in SectionNames with its table rows, each block followed by a blank line that the
 * loader skips. Column lists come from the Definitions strings, not from the tables' columns, so
 * the two must agree for the file to load back with the same shape. SaveAs refuses an existing
 * file unless overwrite is set; otherwise it replaces the file.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace CPDocument.Next.Operations
{
    public static class DocumentSaver
    {
        public static void Save(this Document cp, bool overwrite)
        {
            SaveAs(cp, cp.FileName, overwrite);
        }

        public static void SaveAs(this Document cp, string filename, bool overwrite)
        {
            if (File.Exists(filename) && !overwrite)
            {
                throw new IOException("File already exists. Not allowed to overwrite.");
            }


            using (Stream stream = File.Open(filename, FileMode.Create))
            {
                Save(stream, cp);
            }
        }


        private static void Save(Stream stream, Document cp)
        {
            // The writer is flushed but not disposed; the using block in SaveAs closes the stream.
            var writer = new StreamWriter(stream, cp.Encoding);
            WriteHeaderInformationToFile(writer, cp);
            WriteDefinitionsToFile(writer, cp);
            WriteSectionDataToFile(writer, cp);
            writer.Flush();
        }

        private static void WriteHeaderInformationToFile(StreamWriter writer, Document cp)
        {
            IList<string> cpHeaders = new List<string>();

            if (!string.IsNullOrEmpty(cp.DocumentHead.DatabaseName))
            {
                cpHeaders.Add("[Database]");
                // Each header value is written under one fixed key. The loader reads only the text
                // after '=', so the key name does not affect reloading.
                cpHeaders.Add(@"databasename=" + cp.DocumentHead.DatabaseName);
                cpHeaders.Add("");
            }

            if (!string.IsNullOrEmpty(cp.DocumentHead.FormatFile))
            {
                cpHeaders.Add("[Print]");
                cpHeaders.Add("FormatFile=" + cp.DocumentHead.FormatFile);
                cpHeaders.Add("");
            }

            if (!string.IsNullOrEmpty(cp.DocumentHead.VersionString))
            {
                cpHeaders.Add("[Version]");
                cpHeaders.Add("dev=" + cp.DocumentHead.VersionString);
                cpHeaders.Add("");
            }

            foreach (var header in cpHeaders)
            {
                writer.WriteLine(header);
            }

        }

        private static void WriteDefinitionsToFile(TextWriter writer, Document cp)
        {
            writer.WriteLine(@"[Definition]");
            foreach (var key in cp.DocumentHead.Definitions)
            {
                var fields = key.Value.Split(cp.Separator);
                var sb = new StringBuilder();
                foreach (var field in fields)
                {
                    // Field names starting with ##EMPTY## are written empty, and the trailing
                    // separator is then removed, so "Id;Name" is written as "Id;Name".
                    sb.AppendFormat("{0}{1}", field.StartsWith("##EMPTY##")?"":field, cp.Separator);
                }
                sb.Remove(sb.Length - 1, 1);
                writer.WriteLine("{0}={1}", key.Key, sb);
            }
            writer.WriteLine();
        }


        private static void WriteSectionDataToFile(StreamWriter writer, Document cp)
        {
            foreach (string sectionName in cp.SectionNames)
            {
                // Numbered empty-section names go back out as "[]", the form the loader numbered.
                // A name without a table gets only its header line.
                writer.WriteLine("[{0}]", sectionName.StartsWith("##EMPTY##")?"":sectionName);
                if (cp.SectionExists(sectionName, true))
                {
                    foreach (System.Data.DataRow row in cp.Sections[sectionName].Rows)
                    {
                        var sb = new StringBuilder();
                        foreach (var element in row.ItemArray)
                        {
                            // A null value adds no text but still gets a separator, so column
                            // positions are kept. The last separator is trimmed unless the row has
                            // no items.
                            if (element != null) 
                                sb.Append(element);
                            sb.Append(cp.Separator);
                        }
                        if(row.ItemArray.Length > 0)
                             sb.Remove(sb.Length - 1, 1);

                        writer.WriteLine(sb);
                    }

                }
                writer.WriteLine("");
            }
        }
    }
}
