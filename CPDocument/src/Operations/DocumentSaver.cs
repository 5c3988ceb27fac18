/*
 * Writes a Document back out as CP text. SaveCpFile reuses the document's FileName, while
 * SaveCpFileAs refuses an existing file unless overwrite is set, then creates or truncates it.
 * Save writes the header sections, then [Definition], then one bracketed block per name in
 * SectionNames, using the document's Encoding and Separator.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CPDocument.CPDocumentClasses;

namespace CPDocument.Operations {
	public class DocumentSaver {
		/// <summary>
		/// Saves the file to the same filename in which it was opened.
		/// </summary>
		public void SaveCpFile(Document cp, bool overwrite) {
			SaveCpFileAs(cp.FileName, cp, overwrite);
		}

		/// <summary>
		/// Saves the file to new file.
		/// </summary>
		/// <param name="filename">The filename to save the CP file to.</param>
		public void SaveCpFileAs(string filename, Document cp, bool overwrite) {
			if(File.Exists(filename) && !overwrite) {
				throw new IOException("File already exists. Not allowed to overwrite.");
			}

			using(Stream stream = File.Open(filename, FileMode.Create)) {
				Save(stream, cp);
			}
		}

		private static void Save(Stream stream, Document cp) {
			// The writer is flushed, not disposed; the caller's using block closes the stream.
			var writer = new StreamWriter(stream, cp.Encoding);

			WriteHeaderInformationToFile(writer, cp);
			WriteDefinitionsToFile(writer, cp);
			WriteSectionDataToFile(writer, cp);

			writer.Flush();
		}

		/// <summary>
		/// Each header block appears only when its value is non-empty, under a fixed key.
		/// </summary>
		private static void WriteHeaderInformationToFile(StreamWriter writer, Document cp) {
			IList<String> lines = new List<String>();

			if(!String.IsNullOrEmpty(cp.DocumentHead.DatabaseName)) {
				lines.Add("[Database]");
				lines.Add("databasename=" + cp.DocumentHead.DatabaseName);
				lines.Add("");
			}

			if(!String.IsNullOrEmpty(cp.DocumentHead.FormatFile)) {
				lines.Add("[Print]");
				lines.Add("FormatFile=" + cp.DocumentHead.FormatFile);
				lines.Add("");
			}

			if(!String.IsNullOrEmpty(cp.DocumentHead.VersionString)) {
				lines.Add("[Version]");
				lines.Add("dev=" + cp.DocumentHead.VersionString);
				lines.Add("");
			}

			foreach(var line in lines) {
				writer.WriteLine(line);
			}
		}

		private static void WriteDefinitionsToFile(StreamWriter writer, Document cp) {
			writer.WriteLine("[Definition]");
			// Definitions are written as stored, not rebuilt from table columns, so the loader's
			// doubled underscores in column names never reach the file.
			foreach(var keyval in cp.DocumentHead.Definitions) {
				writer.WriteLine("{0}={1}", keyval.Key, keyval.Value);
			}
			writer.WriteLine("");
		}

		private static void WriteSectionDataToFile(StreamWriter writer, Document cp) {
			foreach(var tablename in cp.SectionNames) {
				// Placeholder names such as "##EMPTY##1" go back out as "[]".
				writer.WriteLine("[{0}]", tablename.StartsWith("##EMPTY##") ? "" : tablename);
				// A listed name with no table still gets its header and blank line.
				if(cp.SectionExists(tablename, true)) {
					var table = cp.Sections[tablename];
					foreach(DataRow row in table.Rows) {
						var sb = new System.Text.StringBuilder();

						// With ';', items "a", DBNull and "c" give "a;;c".
						foreach(var item in row.ItemArray) {
							if(item != null) {
								sb.Append(item);
							}
							sb.Append(cp.Separator);
						}
						// Drops the trailing separator; a row with no items writes an empty line.
						if(row.ItemArray.Length > 0) {
							sb.Remove(sb.Length - 1, 1);
						}
						writer.WriteLine(sb);
					}
				}
				writer.WriteLine("");
			}
		}
	}
}
